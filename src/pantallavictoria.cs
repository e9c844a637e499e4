using UnityEngine;
using UnityEngine.SceneManagement;

public class pantallavictoria : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Hidden here as well; only Escape leads back to the menu, which shows the cursor again.
        Cursor.visible = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape)){
            SceneManager.LoadScene("Menu1");
        }
    }
}

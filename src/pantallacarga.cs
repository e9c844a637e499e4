/*
 * Shows a loading screen with the cursor hidden, waits two seconds in a coroutine started from
 * Start, then loads EscenaPrinc.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class pantallacarga : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Cursor.visible = false;
        StartCoroutine("esperarcarga");
    }

    IEnumerator esperarcarga(){
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene("EscenaPrinc");
    }
}

/*
 * Moves this object sideways from the horizontal input axis each frame, then clamps its position
 * back into a fixed box shrunk by padding on every side.
 */
using UnityEngine;

public class barra : MonoBehaviour
{
    Transform moverbarra;
    public float velocidad;
    float ejeX;
    public GameObject barraprinc;
    public GameObject posicionreinicio;

    public float padding = 1f;
    // Start is called before the first frame update
    void Start()
    {
        moverbarra = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        
        ejeX = Input.GetAxis("Horizontal");
        // Scaling by deltaTime makes velocidad a speed in units per second.
        moverbarra.Translate(new Vector3(ejeX,0) * velocidad * Time.deltaTime);

        // With the default padding of 1 the box is x from -7 to 7 and y and z from -4 to 4.
        var minX = -8f + padding;
        var maxX = 8f - padding;
        var minY = -5f + padding;
        var maxY = 5f - padding;
        var minZ = -5f + padding;
        var maxZ = 5f - padding;
        var newX = Mathf.Clamp(transform.position.x, minX, maxX);
        
        var newY = Mathf.Clamp(transform.position.y, minY, maxY);
        var newZ = Mathf.Clamp(transform.position.z, minZ, maxZ);
        transform.position = new Vector3(newX, newY, newZ);
        
    }
}

/*
 * Drives the ball of a paddle game: trigger contacts, sorted by the other object's tag, add
 * forces, count hits and misses, and change scene. Update checks the counters each frame: it
 * retags the bottom wall after three misses, moves the score text at ten points and loads Victoria
 * at a hundred. A shared parar flag, set by the reset coroutines and read in Update, freezes the
 * ball by making it kinematic during the countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class bolatest : MonoBehaviour
{
    public Text textoaciertos;
    public Text textofallos;
    public float puntos;
    public float fallos;
    public GameObject bolaprinc;
    public GameObject reiniciobola;
    public GameObject posicionpuntos;
    public GameObject paredinf;
    public float force;
    public Rigidbody rb;
    public bool puntos100;
    public bool puntosposicion;
    public bool parar;
    public GameObject CuentaAtras1;
    public GameObject CuentaAtras2;
    public GameObject CuentaAtras3;
    public GameObject advertencia;
     public AudioSource musica;
     public AudioSource golpe;
     public AudioSource error;
    // Start is called before the first frame update
    void Start()
    {
        CuentaAtras3.SetActive(false);
        CuentaAtras2.SetActive(false);
        CuentaAtras1.SetActive(false);
        advertencia.SetActive(false);
        puntos = 0;
        fallos = 0;
        puntos100 = false;
        puntosposicion = false;
        parar = false;
        rb = GetComponent<Rigidbody>(); 
        // The initial downward push sets the ball moving without any input.
        rb.AddForce(Vector3.down * 500);  
        Cursor.visible = false;    
    }

    // Update is called once per frame
    void Update()
    {
        
        if(Input.GetKeyDown(KeyCode.F)){
            SceneManager.LoadScene("PantallaCarga");
        }
        if(Input.GetKeyDown(KeyCode.Escape)){
            SceneManager.LoadScene("Menu1");
        }
        // From the third miss on, the bottom wall carries tag fallo2, so the next contact with it
        // loads Derrota instead of counting another miss.
        if(fallos == 3){
            paredinf.tag = "fallo2";
        }
        // Counts rise by one, so these exact float comparisons are reached; both flags latch and
        // nothing here resets them.
        if (puntos == 10){
            puntosposicion = true;
        }
        if(puntos == 100){
            puntos100 = true;
        }
        if(puntosposicion){
            textoaciertos.transform.position = posicionpuntos.transform.position;
        }
        if (puntos100){
            SceneManager.LoadScene("Victoria");
        }
        // Mirroring parar into isKinematic every frame keeps the ball still while a reset
        // coroutine holds parar true.
        if(parar){
            rb.isKinematic = true;
        }
        if(parar == false){
            rb.isKinematic = false;
        }
        
    }
    void OnTriggerEnter (Collider other){
            if(other.gameObject.tag == "acierto")
            {
                rb.AddForce(Vector3.down * 500);
                puntos = puntos + 1;
                textoaciertos.text = puntos.ToString();
            }
            if(other.gameObject.tag == "fallo")
            {
                error.Play();
                fallos = fallos + 1;
                textofallos.text = fallos.ToString();
                StartCoroutine("resetfallo");
            }
            if(other.gameObject.tag == "barra")
            {
                golpe.Play();
                rb.AddForce(Vector3.up * 1000);

                // The upper bound of the integer Random.Range is exclusive, so r is 0 or 1 and
                // each side is equally likely.
                int r=Random.Range(0, 2);
                if(r ==0)
                {
                    rb.AddForce(Vector3.left * 1000);
                }
                else rb.AddForce(Vector3.right * 1000);
            }
            if(other.gameObject.tag=="bordes"){
                rb.AddForce(Vector3.down * 200);
            }
            if(other.gameObject.tag == "bug"){
                StartCoroutine("resetfallobug");
            }
            if(other.gameObject.tag == "fallo2"){
                SceneManager.LoadScene("Derrota");
            }
    }
    /// <summary>
    /// Freezes the ball at reiniciobola, shows the 3, 2, 1 objects for a second each, then releases
    /// it with gravity for one second before turning gravity off, about four seconds in all.
    /// </summary>
    IEnumerator resetfallo(){
        parar = true;
        bolaprinc.transform.position = reiniciobola.transform.position;
        CuentaAtras3.SetActive(true);
        yield return new WaitForSeconds(1);
        CuentaAtras3.SetActive(false);
        CuentaAtras2.SetActive(true);
        yield return new WaitForSeconds(1);
        CuentaAtras2.SetActive(false);
        CuentaAtras1.SetActive(true);
        yield return new WaitForSeconds(1);
        CuentaAtras1.SetActive(false);
        parar = false;
        rb.useGravity = true;
        yield return new WaitForSeconds(1);
        rb.useGravity = false;
        
        
        
    }
    /// <summary>
    /// Same countdown as resetfallo but with advertencia shown throughout and no miss counted.
    /// </summary>
    IEnumerator resetfallobug(){
        advertencia.SetActive(true);
        parar = true;
        bolaprinc.transform.position = reiniciobola.transform.position;
        CuentaAtras3.SetActive(true);
        yield return new WaitForSeconds(1);
        CuentaAtras3.SetActive(false);
        CuentaAtras2.SetActive(true);
        yield return new WaitForSeconds(1);
        CuentaAtras2.SetActive(false);
        CuentaAtras1.SetActive(true);
        yield return new WaitForSeconds(1);
        CuentaAtras1.SetActive(false);
        advertencia.SetActive(false);
        parar = false;
        rb.useGravity = true;
        yield return new WaitForSeconds(1);
        rb.useGravity = false;
        
        
        
    }
}

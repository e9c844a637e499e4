/*
 * Menu buttons: empezar, continuar1 and continuar2 each hide their button and start a coroutine
 * that plays aceptar, waits one second and loads Instrucciones1, Instrucciones2 or PantallaCarga
 * in turn. Start shows the cursor and turns every button on; menu and salir act at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class botones : MonoBehaviour
{
    public GameObject botonempezar;
    public GameObject botoncontinuar1;
    public GameObject botoncontinuar2;
    public GameObject botonsalir;
    public AudioSource aceptar;
    // Start is called before the first frame update
    void Start()
    {
        Cursor.visible = true;
        botonempezar.SetActive(true);
        botoncontinuar1.SetActive(true);
        botoncontinuar2.SetActive(true);
        botonsalir.SetActive(true);
        
    }
 public void menu(){
     SceneManager.LoadScene("Menu1");
 }   
    public void empezar(){
        
        
        // Hiding the pressed buttons during the wait keeps them from being clicked again before
        // the scene changes.
        botonempezar.SetActive(false);
        botonsalir.SetActive(false);
        StartCoroutine("empezar0");
        
    }
    public void continuar1(){
        
        
        botoncontinuar1.SetActive(false);
        StartCoroutine("continuar11");
    }
    public void continuar2(){
        
        
        botoncontinuar2.SetActive(false);
        StartCoroutine("continuar22");
    }
    public void salir(){
        
        Application.Quit();
    }
    
    IEnumerator empezar0(){
        aceptar.Play();
        // The one-second wait gives the sound time to play before the scene is replaced.
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("Instrucciones1");
    }
    IEnumerator continuar11(){
        
        aceptar.Play();
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("Instrucciones2");
    }
    IEnumerator continuar22(){
        
        aceptar.Play();
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("PantallaCarga");
    }
}

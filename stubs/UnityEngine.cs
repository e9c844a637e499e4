// Stand-in for the Unity engine: only the members that src/ calls, and Motor, which a host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1);
        public static Vector3 down => new Vector3(0, -1);
        public static Vector3 left => new Vector3(-1, 0);
        public static Vector3 right => new Vector3(1, 0);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public static class Mathf
    {
        public static float Clamp(float v, float min, float max) => Math.Clamp(v, min, max);
    }

    public static class Random
    {
        public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    }

    public enum KeyCode { F, Escape }

    public static class Input
    {
        public static float horizontal;
        public static KeyCode? tecla;
        /// <summary>
        /// Any other axis name gives 0 here, unlike Unity, which throws an ArgumentException for an
        /// axis that is not set up.
        /// </summary>
        public static float GetAxis(string eje) => eje == "Horizontal" ? horizontal : 0;
        public static bool GetKeyDown(KeyCode k) => tecla == k;
    }

    public static class Time { public static float deltaTime; }
    public static class Cursor { public static bool visible = true; }

    public static class Application
    {
        public static bool salir;
        public static void Quit() => salir = true;
    }

    public class WaitForSeconds
    {
        public float segundos;
        public WaitForSeconds(float segundos) => this.segundos = segundos;
    }

    public class GameObject
    {
        public string name, tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        internal List<Component> componentes = new List<Component>();
        public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); Motor.objetos.Add(this); }
        /// <summary>
        /// Inactive objects are found here too, unlike Unity's GameObject.Find, which returns only
        /// active ones.
        /// </summary>
        public static GameObject Find(string name) => Motor.objetos.Find(o => o.name == name);
        public void SetActive(bool valor) => activeSelf = valor;
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            componentes.Add(c);
            return c;
        }
        public T GetComponent<T>() => componentes.OfType<T>().FirstOrDefault();
        /// <summary>
        /// A message that no component handles is silently dropped here, while Unity's SendMessage
        /// by default logs an error for a missing receiver.
        /// </summary>
        public void SendMessage(string metodo, object valor)
        {
            foreach (var b in componentes.OfType<MonoBehaviour>().ToList()) b.Llamar(metodo, valor);
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public void Translate(Vector3 v) => position = position + v;
    }

    public class Collider : Component { }

    public class Rigidbody : Component
    {
        /// <summary>
        /// No physics step runs here: velocity never moves the body, and useGravity and isKinematic
        /// change nothing, unlike Unity.
        /// </summary>
        public bool isKinematic, useGravity;
        public Vector3 velocity;
        // Mass 1, one physics step of 0.02 s.
        public void AddForce(Vector3 fuerza) => velocity = velocity + fuerza * 0.02f;
    }

    public class AudioSource : Component
    {
        public int veces;
        public void Play() => veces++;
    }

    public class MonoBehaviour : Component
    {
        internal bool iniciado;
        internal object Llamar(string metodo, params object[] valores) =>
            GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, valores);
        public void StartCoroutine(string metodo)
        {
            var c = new Corrutina { it = (IEnumerator)Llamar(metodo) };
            Motor.corrutinas.Add(c);
            Motor.Seguir(c);
        }
    }

    class Corrutina { public IEnumerator it; public double hasta; public int frame; }

    public static class Motor
    {
        public static Dictionary<string, Action> escenas = new Dictionary<string, Action>();
        public static string escena, siguiente;
        public static List<GameObject> objetos = new List<GameObject>();
        internal static List<Corrutina> corrutinas = new List<Corrutina>();
        static double tiempo;
        static int frames;

        public static void Cargar(string nombre)
        {
            objetos.Clear();
            corrutinas.Clear();
            siguiente = null;
            escena = nombre;
            escenas[nombre]();
        }

        static List<MonoBehaviour> Activos() => objetos.Where(o => o.activeSelf).SelectMany(o => o.componentes.OfType<MonoBehaviour>()).ToList();

        // Start, then what the physics or the UI delivers, Update, the coroutines due, LoadScene.
        public static void Frame(float dt, Action contacto = null)
        {
            tiempo += dt;
            frames++;
            Time.deltaTime = dt;
            foreach (var b in Activos().Where(b => !b.iniciado))
            {
                b.iniciado = true;
                b.Llamar("Start");
            }
            contacto?.Invoke();
            foreach (var b in Activos()) b.Llamar("Update");
            foreach (var c in corrutinas.Where(c => c.frame < frames && c.hasta <= tiempo + 1e-4).ToList()) Seguir(c);
            Input.tecla = null;
            if (siguiente != null) Cargar(siguiente);
        }

        internal static void Seguir(Corrutina c)
        {
            if (!c.it.MoveNext()) { corrutinas.Remove(c); return; }
            c.hasta = tiempo + (c.it.Current is WaitForSeconds w ? w.segundos : 0);
            c.frame = frames;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string nombre) => Motor.siguiente = nombre;
    }
}

// Console host that plays the Unity engine's part: it lays out each scene that src/ loads, runs the
// frames, and turns typed commands into the player's input and the ball's contacts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class consola
{
    public static void Main()
    {
        Iniciar();
        Console.WriteLine(Estado());
        // Stops at end of input or once Application.Quit has set Application.salir, and prints
        // each command's reply.
        for (string linea; !Application.salir && (linea = Console.ReadLine()) != null;) Console.WriteLine(Orden(linea));
    }

    public static void Iniciar()
    {
        foreach (var nombre in new[] { "Menu1", "Instrucciones1", "Instrucciones2" }) Motor.escenas[nombre] = Menu;
        Motor.escenas["PantallaCarga"] = () => new GameObject("carga").AddComponent<pantallacarga>();
        Motor.escenas["Victoria"] = Motor.escenas["Derrota"] = () => new GameObject("final").AddComponent<pantallavictoria>();
        Motor.escenas["EscenaPrinc"] = EscenaPrinc;
        // Input is static and outlives a scene or an earlier run, so the axis returns to rest. A
        // pending key needs no reset because each Frame clears it.
        Input.horizontal = 0;
        Motor.Cargar("Menu1");
    }

    static void Menu()
    {
        var menu = new GameObject("menu").AddComponent<botones>();
        menu.botonempezar = new GameObject("botonempezar");
        menu.botoncontinuar1 = new GameObject("botoncontinuar1");
        menu.botoncontinuar2 = new GameObject("botoncontinuar2");
        menu.botonsalir = new GameObject("botonsalir");
        menu.aceptar = new GameObject("aceptar").AddComponent<AudioSource>();
    }

    static GameObject Objeto(string nombre, float x = 0, float y = 0)
    {
        var o = new GameObject(nombre);
        o.transform.position = new Vector3(x, y);
        return o;
    }

    /// <summary>
    /// The touch command accepts only an object with a Collider, and passes that Collider to
    /// OnTriggerEnter; its gameObject carries the tag.
    /// </summary>
    static GameObject Pared(string nombre, string tag, float x, float y)
    {
        var o = Objeto(nombre, x, y);
        o.tag = tag;
        o.AddComponent<Collider>();
        return o;
    }

    /// <summary>
    /// The walls sit at y -5 and 5 and at x -8 and 8 around the origin, with the barra at y -4 just
    /// above paredinf.
    /// </summary>
    static void EscenaPrinc()
    {
        Pared("barra", "barra", 0, -4).AddComponent<barra>().velocidad = 10;
        var bola = Objeto("bola");
        bola.AddComponent<Rigidbody>();
        var b = bola.AddComponent<bolatest>();
        b.bolaprinc = bola;
        b.reiniciobola = Objeto("reiniciobola", 0, 1);
        b.posicionpuntos = Objeto("posicionpuntos", -6, 4);
        b.textoaciertos = Objeto("textoaciertos", 0, 4).AddComponent<Text>();
        b.textofallos = Objeto("textofallos", 6, 4).AddComponent<Text>();
        b.textoaciertos.text = b.textofallos.text = "0";
        b.CuentaAtras3 = Objeto("CuentaAtras3");
        b.CuentaAtras2 = Objeto("CuentaAtras2");
        b.CuentaAtras1 = Objeto("CuentaAtras1");
        b.advertencia = Objeto("advertencia");
        b.musica = Objeto("musica").AddComponent<AudioSource>();
        b.golpe = Objeto("golpe").AddComponent<AudioSource>();
        b.error = Objeto("error").AddComponent<AudioSource>();
        b.paredinf = Pared("paredinf", "fallo", 0, -5);
        Pared("paredsup", "acierto", 0, 5);
        Pared("paredizq", "bordes", -8, 0);
        Pared("paredder", "bordes", 8, 0);
        Pared("zonabug", "bug", -7.5f, -4.5f);
    }

    /// <summary>
    /// Gives the component on the earliest object in Motor.objetos that has one, inactive objects
    /// included, or null when none has it.
    /// </summary>
    public static T Buscar<T>() where T : Component => Motor.objetos.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    public static string Orden(string linea)
    {
        // A blank line gives no parts, so FirstOrDefault yields null and the default reply.
        var partes = linea.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        var arg = partes.Length > 1 ? partes[1] : "";
        float valor;
        switch (partes.FirstOrDefault())
        {
            // Steps in 0.1 s frames: wait 2.1 runs Math.Round(21) = 21 frames. A negative or
            // unparsable number falls to the default reply.
            case "wait" when float.TryParse(arg, CultureInfo.InvariantCulture, out valor) && valor >= 0:
                for (var i = 0; i < Math.Round(valor * 10); i++) Motor.Frame(0.1f);
                break;
            // Enum.TryParse also takes digits, so IsDefined is what refuses key 7. Frame clears
            // the key after Update, so GetKeyDown sees it for one frame only.
            case "key" when Enum.TryParse<KeyCode>(arg, out var tecla) && Enum.IsDefined(tecla):
                Input.tecla = tecla;
                Motor.Frame(0.1f);
                break;
            // Unlike a key, the axis stays in force over later frames until the next axis command.
            case "axis" when float.TryParse(arg, CultureInfo.InvariantCulture, out valor) && Math.Abs(valor) <= 1:
                Input.horizontal = valor;
                Motor.Frame(0.1f);
                break;
            case "click":
                var menu = Buscar<botones>();
                // click empezar reads the field botonempezar by reflection; menu alone may lack
                // such a field, as the check below allows.
                var boton = menu?.GetType().GetField("boton" + arg)?.GetValue(menu) as GameObject;
                if (menu == null || arg != "menu" && boton == null) return $"no hay botón {arg} en esta escena";
                if (boton != null && !boton.activeSelf) return $"{boton.name} está oculto: no se puede pulsar";
                // The named method runs in the frame's contact slot, after any pending Start and
                // before Update.
                Motor.Frame(0.1f, () => menu.GetType().GetMethod(arg).Invoke(menu, null));
                break;
            case "touch":
                var bola = Buscar<bolatest>();
                // touch bola is refused as well as touch nada, since the ball's object has no
                // Collider.
                var pared = GameObject.Find(arg)?.GetComponent<Collider>();
                if (bola == null || pared == null) return $"no hay {arg} en esta escena";
                Motor.Frame(0.1f, () =>
                {
                    // Placing the ball on the wall first makes Estado report the contact point,
                    // such as (0, 5) after touch paredsup.
                    bola.transform.position = pared.transform.position;
                    bola.gameObject.SendMessage("OnTriggerEnter", pared);
                });
                break;
            default:
                return $"no conozco la orden \"{linea}\"";
        }
        return Estado();
    }

    /// <summary>
    /// With nothing active this is an empty string, which leaves two spaces in the state line.
    /// </summary>
    static string Mostrados(IEnumerable<GameObject> objetos) => string.Join(",", objetos.Where(o => o.activeSelf).Select(o => o.name));

    static string Estado()
    {
        var sonidos = Motor.objetos.Select(o => o.GetComponent<AudioSource>()).Where(a => a != null).Select(a => $"{a.gameObject.name}={a.veces}");
        var estado = $"{Motor.escena} | cursor {(Cursor.visible ? "sí" : "no")} | botones {Mostrados(Motor.objetos.Where(o => o.name.StartsWith("boton")))} | sonidos {string.Join(",", sonidos)}";
        var b = Buscar<bolatest>();
        // The ball part is added only when a bolatest exists, which among these builders only
        // EscenaPrinc creates.
        if (b == null) return estado;
        var rb = b.GetComponent<Rigidbody>();
        return estado + $" | aciertos {b.textoaciertos.text} en {b.textoaciertos.transform.position} | fallos {b.textofallos.text}"
            + $" | bola {b.transform.position} v {rb.velocity} congelada {rb.isKinematic} gravedad {rb.useGravity}"
            + $" | mostrados {Mostrados(new[] { b.CuentaAtras3, b.CuentaAtras2, b.CuentaAtras1, b.advertencia })}"
            + $" | barra {GameObject.Find("barra").transform.position} | paredinf {b.paredinf.tag}";
    }
}

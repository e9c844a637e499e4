/*
 * Drives the game only through consola.Orden strings and checks the state line each command
 * returns, as a player at the console would. Each scenario starts with consola.Iniciar, which
 * rebuilds Menu1, while Motor's lists and the Input, Cursor and Application fields are statics
 * shared by all tests. Carga and EscenaPrinc walk through the menus to the loading screen and then
 * the main scene, so the game tests start from the same point.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The scenes share the engine's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Pruebas
{
    /// <summary>
    /// Only the last reply is returned, so an error reply from an earlier command goes unseen.
    /// </summary>
    static string Jugar(params string[] ordenes)
    {
        var estado = "";
        foreach (var orden in ordenes) estado = consola.Orden(orden);
        return estado;
    }

    static string Repetir(string orden, int veces) => Jugar(Enumerable.Repeat(orden, veces).ToArray());

    /// <summary>
    /// Each click is followed by one second of frames, the delay after which the menu test sees the
    /// next scene load.
    /// </summary>
    static string Carga()
    {
        consola.Iniciar();
        return Jugar("click empezar", "wait 1", "click continuar1", "wait 1", "click continuar2", "wait 1");
    }

    static bolatest EscenaPrinc()
    {
        Carga();
        // The loading screen holds through 2.0 s and gives way on the 21st frame, so wait 2.1
        // lands in EscenaPrinc.
        Assert.StartsWith("EscenaPrinc", consola.Orden("wait 2.1"));
        return consola.Buscar<bolatest>();
    }

    [Fact]
    public void Menu_lleva_por_las_instrucciones_a_la_carga()
    {
        consola.Iniciar();
        consola.Orden("click empezar");
        // The first click hid botonempezar, so a second one is refused.
        Assert.Contains("oculto", consola.Orden("click empezar"));
        Assert.Equal("Menu1 | cursor sí | botones botoncontinuar1,botoncontinuar2 | sonidos aceptar=1", consola.Orden("wait 0.9"));
        Assert.StartsWith("Instrucciones1", consola.Orden("wait 0.1"));
        Assert.StartsWith("Instrucciones2", Jugar("click continuar1", "wait 1"));
        Assert.StartsWith("PantallaCarga", Jugar("click continuar2", "wait 1"));
        Assert.StartsWith("no conozco", consola.Orden("saltar"));
    }

    [Fact]
    public void Menu_vuelve_al_menu_y_salir_cierra()
    {
        consola.Iniciar();
        Assert.StartsWith("Instrucciones1", Jugar("click empezar", "wait 1"));
        Assert.StartsWith("Menu1", consola.Orden("click menu"));
        consola.Orden("click salir");
        Assert.True(Application.salir);
    }

    [Fact]
    public void Carga_oculta_el_cursor_y_abre_la_escena_principal_a_los_dos_segundos()
    {
        Carga();
        Assert.StartsWith("PantallaCarga | cursor no", consola.Orden("wait 0.1"));
        Assert.StartsWith("PantallaCarga", consola.Orden("wait 1.9"));
        Assert.StartsWith("EscenaPrinc", consola.Orden("wait 0.1"));
    }

    [Fact]
    public void Final_oculta_el_cursor_y_Escape_vuelve_al_menu()
    {
        consola.Iniciar();
        consola.Orden("wait 0.1");
        Motor.Cargar("Victoria");
        Assert.StartsWith("Victoria | cursor no", consola.Orden("wait 0.1"));
        Assert.StartsWith("Menu1", consola.Orden("key Escape"));
    }

    [Fact]
    public void Barra_sigue_el_eje_sin_salir_de_los_limites()
    {
        EscenaPrinc();
        // At axis 1 one 0.1 s frame moves the barra one unit, so a further second would reach 11
        // but stops at 7.
        Assert.EndsWith("barra (1.00, -4.00, 0.00) | paredinf fallo", consola.Orden("axis 1"));
        Assert.EndsWith("barra (7.00, -4.00, 0.00) | paredinf fallo", consola.Orden("wait 1"));
        Assert.EndsWith("barra (-7.00, -4.00, 0.00) | paredinf fallo", Jugar("axis -1", "wait 2"));
        GameObject.Find("barra").transform.position = new Vector3(0, -6, 9);
        Assert.EndsWith("barra (0.00, -4.00, 4.00) | paredinf fallo", consola.Orden("axis 0"));
    }

    [Fact]
    public void Aciertos_empujan_abajo_a_10_mueven_el_marcador_y_a_100_ganan()
    {
        EscenaPrinc();
        Assert.Contains("aciertos 1 en (0.00, 4.00, 0.00) | fallos 0 | bola (0.00, 5.00, 0.00) v (0.00, -20.00, 0.00)", consola.Orden("touch paredsup"));
        Assert.Contains("aciertos 9 en (0.00, 4.00, 0.00)", Repetir("touch paredsup", 8));
        Assert.Contains("aciertos 10 en (-6.00, 4.00, 0.00)", consola.Orden("touch paredsup"));
        // 1 + 8 + 1 + 89 = 99 hits keep the game going; the hundredth loads Victoria.
        Assert.StartsWith("EscenaPrinc", Repetir("touch paredsup", 89));
        Assert.StartsWith("Victoria", consola.Orden("touch paredsup"));
    }

    [Fact]
    public void Fallo_congela_la_bola_durante_la_cuenta_atras_y_el_cuarto_pierde()
    {
        var bola = EscenaPrinc();
        Assert.Matches(@"error=1 .* fallos 1 \| bola \(0\.00, 1\.00, 0\.00\) .* congelada True gravedad False \| mostrados CuentaAtras3 ", consola.Orden("touch paredinf"));
        // CuentaAtras3 shows until 1.0 s, CuentaAtras2 from 1.0 s and CuentaAtras1 from 2.0 s, and
        // by 3.1 s the ball is free with gravity on.
        Assert.Contains("mostrados CuentaAtras3 |", consola.Orden("wait 0.9"));
        Assert.Contains("mostrados CuentaAtras2 |", consola.Orden("wait 0.1"));
        Assert.Contains("mostrados CuentaAtras1 |", consola.Orden("wait 1"));
        Assert.Contains("congelada False gravedad True | mostrados  |", consola.Orden("wait 1.1"));
        Assert.Contains("gravedad False", consola.Orden("wait 1"));
        // After the second miss paredinf is still tagged fallo and after the third it is tagged
        // fallo2. The fourth loads Derrota, while the earlier bola reference reads fallos 3.
        Assert.EndsWith("paredinf fallo", consola.Orden("touch paredinf"));
        Assert.EndsWith("paredinf fallo2", consola.Orden("touch paredinf"));
        Assert.StartsWith("Derrota", consola.Orden("touch paredinf"));
        Assert.Equal(3, bola.fallos);
    }

    [Fact]
    public void Barra_devuelve_la_bola_a_un_lado_y_los_bordes_la_empujan_abajo()
    {
        EscenaPrinc();
        // The regex allows either sign of x, since the side the ball leaves the barra on is not
        // fixed.
        Assert.Matches(@"golpe=1,.* v \(-?20\.00, 10\.00, 0\.00\)", consola.Orden("touch barra"));
        Assert.Matches(@" v \(-?20\.00, 2\.00, 0\.00\)", Jugar("touch paredizq", "touch paredder"));
        Assert.StartsWith("no hay nada", consola.Orden("touch nada"));
    }

    [Fact]
    public void Zona_bug_avisa_y_reinicia_sin_contar_fallo()
    {
        EscenaPrinc();
        // Unlike a miss, zonabug leaves fallos at 0 and shows advertencia beside the countdown.
        Assert.Matches(@"fallos 0 \| bola \(0\.00, 1\.00, 0\.00\) .* congelada True .* CuentaAtras3,advertencia ", consola.Orden("touch zonabug"));
        Assert.Contains("mostrados CuentaAtras1,advertencia |", consola.Orden("wait 2"));
        Assert.Matches("fallos 0 .* congelada False gravedad True \\| mostrados  ", consola.Orden("wait 1.1"));
    }

    [Fact]
    public void F_vuelve_a_la_carga_y_Escape_al_menu()
    {
        EscenaPrinc();
        Assert.StartsWith("PantallaCarga", consola.Orden("key F"));
        // EscenaPrinc starts over from Iniciar, so the second half begins in a fresh main scene.
        EscenaPrinc();
        Assert.StartsWith("Menu1", consola.Orden("key Escape"));
    }
}

/*
 * Drives the game through Programa.Ejecutar one input line at a time and checks the shared static
 * state afterwards. xUnit creates a new instance for each test, and the constructor resets the
 * engine with Iniciar, clicks Plai to reach "escena" and keeps the players, the boss and
 * ControlGeneral. Console output goes into a StringWriter, so Veces can count the sound and
 * animation names the stubs print. Motor and Input are static, which is why parallel test runs are
 * turned off. At 0.02 s a frame, 50 frames are one second.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PruebasJuego
{
    StringWriter salida = new StringWriter();
    Dinosaurio p1;
    Dinosaurio p2;
    boss jefe;
    ControlGeneral cg;

    public PruebasJuego()
    {
        System.Console.SetOut(salida);
        Programa.Iniciar();
        // The empty line runs one frame in the new scene, so its scripts have had Start and one
        // Update before a test begins.
        Jugar("clic:Plai", "");
        // Single throws unless exactly one dinosaur matches.
        p1 = Programa.Todos<Dinosaurio>().Single(d => d.player1);
        p2 = Programa.Todos<Dinosaurio>().Single(d => d.player2);
        jefe = Uno<boss>();
        cg = Uno<ControlGeneral>();
    }

    static void Jugar(params string[] lineas)
    {
        foreach (string linea in lineas)
        {
            Programa.Ejecutar(linea);
        }
    }

    static T Uno<T>()
    {
        // First throws if no such component exists.
        return Programa.Todos<T>().First();
    }

    int Veces(string texto)
    {
        // Counts occurrences in everything printed since the constructor. Animation.Play prints
        // only when the clip changes, so an animation count is a number of switches, not of
        // frames.
        return salida.ToString().Split(texto).Length - 1;
    }

    [Fact]
    public void MenuCargaCadaEscenaYSale()
    {
        // Iniciar returns to the main menu, where botonesMenu is the only script, so each clic
        // name must be one of its public methods.
        Programa.Iniciar();
        Jugar("clic:Instrucciones");
        Assert.Equal("Instrucciones", Motor.escena);
        Jugar("clic:atras");
        Assert.Equal("MenuPrincipal", Motor.escena);
        Jugar("clic:Plai");
        Assert.Equal("escena", Motor.escena);
        // Iniciar runs again to be back at the menu before clicking salir.
        Programa.Iniciar();
        Jugar("clic:salir");
        Assert.True(Motor.salir);
    }

    [Fact]
    public void ObjetosPasanAEscena2SinLosDeLaEscena()
    {
        GameObject objetos = Uno<PasarEscena>().gameObject;
        // escena2's builder only adds spawns, so the players, cameras, canvases and ControlGeneral
        // counted below came across under the kept root. The boss and the snake, made at the root
        // level, are gone.
        SceneManager.LoadScene("escena2");
        Jugar("");
        Assert.Contains(objetos, Motor.objetos);
        Assert.Equal(2, Programa.Todos<Dinosaurio>().Count());
        Assert.Equal(2, Programa.Todos<camaraSigue>().Count());
        Assert.Equal(2, Programa.Todos<Canvas>().Count());
        Assert.Single(Programa.Todos<ControlGeneral>());
        Assert.Empty(Programa.Todos<boss>());
        Assert.Empty(Programa.Todos<IASerpiente>());
    }

    [Fact]
    public void JugadoresCaminanCorrenYGiran()
    {
        // 40 frames are 0.8 s, so reaching z 8 from z 0 means 10 units a second, the
        // velocidadNormal set in Escena.
        Jugar("40 Vertical=1 Vertical2=1");
        Assert.Equal(8, p1.transform.position.z, 0.01);
        Assert.Equal(8, p2.transform.position.z, 0.01);
        Assert.Equal(1, Veces("pasos dragon"));
        Assert.Equal(0, Veces("pasos fantasma"));
        // The count is two: one switch to caminar for each player's own Animation.
        Assert.Equal(2, Veces("animacion caminar"));
        Jugar("10 Vertical=1 I", "10 Horizontal=1");
        Assert.Equal(12, p1.transform.position.z, 0.01);
        Assert.Equal(30, p1.transform.rotation.y, 0.01);
    }

    [Fact]
    public void GolpeAbreUnSegundoYSoloDaniaAlBossMientrasVive()
    {
        // With p1 at (-4, 0, 0), its hit box is at z 2. The boss at z 4 is 2 away, under 2 + 3,
        // and p2 at z 3 is 1 away, under 2 + 1, so both overlap it.
        jefe.transform.position = p1.transform.position + new Vector3(0, 0, 4);
        p2.transform.position = p1.transform.position + new Vector3(0, 0, 3);
        // The frames from the first P add up to 1 + 20 + 1 + 28 = 50, one second.
        Jugar("P", "20", "P", "28");
        Assert.True(p1.colider.activeSelf);
        Assert.InRange(jefe.vida, 46, 50);
        Assert.Equal(100, p2.vida);
        Jugar("", "P");
        Assert.InRange(jefe.vida, 32, 40);
        // P was held in the line before, so GetKeyDown sees no new press here; this is why only
        // two strike sounds are expected.
        Jugar("60 P");
        Assert.False(p1.colider.activeSelf);
        Assert.Equal(2, Veces("golpe dragon"));
    }

    [Fact]
    public void CajaDeDanioSubeElGolpe()
    {
        // J keeps a damage crate of 3 for p1, taking its damage from 10 to 13. The boss, placed
        // inside the hit box, should then lose 13 or 14 of its 60.
        cg.danio = 3;
        cg.agarroCajap1 = true;
        Jugar("J");
        jefe.transform.position = p1.transform.position + new Vector3(0, 0, 4);
        Jugar("P");
        Assert.InRange(60 - jefe.vida, 13, 14);
    }

    [Fact]
    public void HudMuestraLaVida()
    {
        p1.vida = 42;
        Jugar("");
        Assert.Equal(42, p1.slid.value);
        Assert.Equal("42", p1.numeroVida.text);
    }

    [Fact]
    public void StatsNoBajanDelMinimo()
    {
        p1.danioMinimo = 3;
        p1.critico = 2;
        p1.velocidadNormal = 2;
        Jugar("");
        Assert.Equal((10, 15, 8f), (p1.danioMinimo, p1.critico, p1.velocidad));
    }

    [Fact]
    public void JugadorMuereYMuestraElFinal()
    {
        // Instantiate left the panels shared, so the panels read through p1 are also p2's.
        p1.vida = -5;
        Jugar("");
        Assert.Equal(0, p1.vida);
        Assert.Equal(1, Veces("muerte dragon"));
        Assert.False(p1.bsScript.vivop1);
        Assert.True(p1.gameover1.activeSelf && p1.volverMenup2.activeSelf);
        Assert.False(p1.gameover2.activeSelf || p1.volverMenup1.activeSelf);
        Assert.DoesNotContain(p1.gameObject, Motor.objetos);
    }

    [Fact]
    public void BossVaAlMasCercanoYLePegaCadaSegundoYMedio()
    {
        // From the boss at (0, 0, 30), p1 is √916 ≈ 30.27 away and p2 is √936 ≈ 30.59 away, so p1
        // is the nearer target.
        Assert.Same(p1.transform, jefe.objetivo);
        Jugar("200");
        Assert.InRange(Vector3.Distance(jefe.transform.position, p1.transform.position), 9.8f, 10);
        p1.transform.position = jefe.transform.position + new Vector3(0, 0, -4);
        // Four units behind the boss, p1 is not hit within 70 frames (1.4 s) but is hit by 80 (1.6
        // s). The distance 4 is not under 3 + 1, so their colliders do not overlap.
        Jugar("70");
        Assert.Equal(100, p1.vida);
        Jugar("10");
        Assert.Equal(90, p1.vida);
        Assert.Equal(1, Veces("sonido pegar"));
        Assert.Equal(1, Veces("animacion golpe boss"));
        p1.vida = 0;
        Jugar("2");
        Assert.Same(p2.transform, jefe.objetivo);
    }

    [Fact]
    public void BossMuertoLlevaAEscena2DondeLosJugadoresSeDanian()
    {
        jefe.vida = 0;
        // The lines give 1 + 190 = 191 and then 211 frames, so the change to escena2 is expected
        // between about 3.8 and 4.2 s after the boss dies.
        Jugar("");
        Assert.False(jefe.gameObject.activeSelf);
        Jugar("190");
        Assert.Equal("escena", Motor.escena);
        Jugar("20");
        Assert.Equal("escena2", Motor.escena);
        // The same setup that left p2 untouched in escena now costs it 10 to 14 health.
        p2.transform.position = p1.transform.position + new Vector3(0, 0, 3);
        Jugar("P");
        Assert.InRange(p2.vida, 86, 90);
    }

    [Fact]
    public void SerpienteSeAcercaMuerdeYMuere()
    {
        IASerpiente serpiente = Uno<IASerpiente>();
        Vector3 inicio = serpiente.transform.position;
        Jugar("50");
        Assert.InRange(Vector3.Distance(inicio, serpiente.transform.position), 6.5f, 7.01f);
        Assert.Equal(1, Veces("animacion reptar"));
        // At (1, 0, 0), the snake is 5 units from each player.
        serpiente.transform.position = new Vector3(1, 0, 0);
        Jugar("55");
        // The summed health shows exactly one bite of serpiente.danio landed in these 55 frames.
        Assert.Equal(200 - serpiente.danio, p1.vida + p2.vida);
        Assert.Equal(1, Veces("sonido veneno"));
        Jugar("450");
        Assert.Equal(100, System.Math.Max(p1.vida, p2.vida));
        p1.vida = 0;
        Jugar("");
        // The target is forced back to the dead p1 before each of 20 frames, and the snake must
        // have turned to p2 by the end of every one.
        for (int i = 0; i < 20; i++)
        {
            serpiente.objetivo = p1.transform;
            Jugar("");
            Assert.Same(p2.transform, serpiente.objetivo);
        }
        serpiente.vida = 0;
        Jugar("");
        Assert.Empty(Programa.Todos<IASerpiente>());
    }

    [Fact]
    public void PerseguidorVaHaciaElJugador2()
    {
        enemigo perseguidor = Uno<enemigo>();
        // From (30, 0, -30), the chaser is √1476 ≈ 38.42 from p2; 50 frames should take 6 of that
        // off.
        float distancia = Vector3.Distance(perseguidor.transform.position, p2.transform.position);
        Jugar("50");
        distancia -= 6;
        Assert.Equal(distancia, Vector3.Distance(perseguidor.transform.position, p2.transform.position), 0.01);
        // Translate moves along the object's own facing, so landing within 0.1 of p2 shows the
        // chaser faces it.
        perseguidor.transform.Translate(Vector3.forward * distancia);
        Assert.True(Vector3.Distance(perseguidor.transform.position, p2.transform.position) < 0.1f);
    }

    [Fact]
    public void CajasAparecenEnAmbasEscenas()
    {
        spawns sp = Uno<spawns>();
        // Five frames pass with no crate; by 15 frames (0.3 s) a trio stands at each anchor.
        Jugar("5");
        Assert.Empty(Programa.Todos<cajas>());
        Jugar("10");
        Assert.Equal(3, Programa.Todos<cajas>().Count(c => Vector3.Distance(c.transform.position, sp.cajas1.position) <= 2));
        Assert.Equal(3, Programa.Todos<cajas>().Count(c => Vector3.Distance(c.transform.position, sp.cajas2.position) <= 2));
        SceneManager.LoadScene("escena2");
        Jugar("15");
        Assert.Equal(6, Programa.Todos<cajas>().Count());
    }

    [Fact]
    public void JugadorRecogeUnaCaja()
    {
        // ElementAt(1) is the second crate in creation order.
        Jugar("10");
        cajas caja = Programa.Todos<cajas>().ElementAt(1);
        // 70 frames at 10 units a second take p1 from z 0 to about -14, about one unit from the
        // cajas1 anchor at (-4, -15).
        Jugar("70 Vertical=-1");
        Assert.Equal((caja.danio, 0, 0, 0), (cg.danio, cg.vida, cg.critico, cg.daniop2));
        Assert.True(cg.cv.enabled && cg.agarroCajap1);
        Assert.False(cg.cv2.enabled);
        Assert.Equal(1, Veces("sonido caja"));
        Assert.Equal(3, Programa.Todos<cajas>().Count());
    }

    [Fact]
    public void CajaSeQuedaOSeDaAlOtro()
    {
        // The keys as used here: J and G keep the pending crate for p1 and p2, while K and F give
        // it to the other player. Traced: p1 gets 10 + 3 = 13 damage and 100 + 20 = 120 health;
        // then p2 gets critical 15 + 4 = 19; then p2 health 120; then p1 speed 10 + 2 = 12.
        cg.danio = 3;
        cg.vida = 20;
        cg.agarroCajap1 = true;
        cg.cv.enabled = true;
        Jugar("J");
        Assert.Equal((13, 15, 120), (p1.danioMinimo, p1.critico, p1.vida));
        Assert.True(cg.danioImagen.enabled && cg.vidaImagen.enabled);
        Assert.False(cg.criticoImagen.enabled || cg.cv.enabled);
        Assert.Equal(0, cg.danio + cg.vida);
        cg.critico = 4;
        cg.agarroCajap1 = true;
        cg.cv.enabled = true;
        Jugar("K");
        Assert.Equal((13, 15), (p1.danioMinimo, p1.critico));
        Assert.Equal((10, 19, 100), (p2.danioMinimo, p2.critico, p2.vida));
        Assert.False(cg.cv.enabled);
        Assert.Equal(0, cg.critico + cg.criticop2);
        cg.vidap2 = 20;
        cg.agarroCajap2 = true;
        cg.cv2.enabled = true;
        Jugar("G");
        Assert.Equal(120, p2.vida);
        Assert.True(cg.vidaImagenp2.enabled && cg.criticoImagenp2.enabled);
        Assert.False(cg.danioImagenp2.enabled || cg.cv2.enabled);
        cg.velocidadp2 = 2;
        cg.agarroCajap2 = true;
        cg.cv2.enabled = true;
        Jugar("F");
        Assert.Equal((12f, 10f), (p1.velocidadNormal, p2.velocidadNormal));
        Assert.False(cg.cv2.enabled);
        Assert.Equal(0, cg.velocidad + cg.velocidadp2);
        // Negative crate values subtract, taking both players from 120 to 90, and J and G act in
        // the same line.
        cg.vida = -30;
        cg.vidap2 = -30;
        cg.agarroCajap1 = true;
        cg.agarroCajap2 = true;
        Jugar("J G");
        Assert.Equal((90, 90), (p1.vida, p2.vida));
    }

    [Fact]
    public void CamarasSiguenASuJugador()
    {
        // The camera height stays 20, while its x and z must match its own player exactly.
        Jugar("30 Vertical=1 Horizontal=1 Vertical2=-1");
        foreach (camaraSigue camara in Programa.Todos<camaraSigue>())
        {
            Vector3 jugador = (camara.player1b ? p1 : p2).transform.position;
            Assert.Equal((jugador.x, 20, jugador.z), (camara.transform.position.x, camara.transform.position.y, camara.transform.position.z));
        }
    }

    [Fact]
    public void VolverAlMenuQuitaLosObjetos()
    {
        // Panels start inactive, and Ejecutar clicks only objects active in the hierarchy. p2's
        // death in the first line must therefore come before a VolverMenu can take the click.
        p2.vida = 0;
        Jugar("", "clic:VolverAlMenu");
        Assert.Equal("MenuPrincipal", Motor.escena);
        Assert.Empty(Programa.Todos<PasarEscena>());
        Assert.Empty(Programa.Todos<Dinosaurio>());
    }
}

// The start: does the engine's part for src/Scripts (the four scenes, the frames, the keyboard) and prints the state after each typed line.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Programa
{
    public static void Main()
    {
        Iniciar();
        System.Console.WriteLine(Estado());
        string linea;
        // The loop ends when Application.Quit sets Motor.salir or when ReadLine returns null at
        // the end of input.
        while (!Motor.salir && (linea = System.Console.ReadLine()) != null)
        {
            System.Console.WriteLine(Ejecutar(linea));
        }
    }

    public static void Iniciar()
    {
        // MenuPrincipal and Instrucciones share one builder, so both scenes hold the same button
        // object and differ only in the name left in Motor.escena.
        Motor.escenas["MenuPrincipal"] = Menu;
        Motor.escenas["Instrucciones"] = Menu;
        Motor.escenas["escena"] = Escena;
        Motor.escenas["escena2"] = Cajas;
        // Every existing object is queued for removal, including objects marked with
        // DontDestroyOnLoad, which a scene change alone would spare. This lets a second call to
        // Iniciar start from an empty world, and the tests rely on that.
        Motor.destruir.AddRange(Motor.objetos);
        Motor.salir = false;
        Input.teclas.Clear();
        SceneManager.LoadScene("MenuPrincipal");
        // This one frame applies the removal list and builds the menu, so the menu exists before
        // the first line is read.
        Motor.Fotograma();
    }

    public static string Ejecutar(string linea)
    {
        int fotogramas = 1;
        string clic = null;
        // Keys and axes are cleared on every line, so they are held only for this line's frames.
        // Fotograma copies the held keys into Input.antes after each frame, so GetKeyDown fires
        // only in a line's first frame, and not at all if the previous line held the same key.
        Input.teclas.Clear();
        Input.ejes.Clear();
        foreach (string parte in linea.Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
        {
            string[] eje = parte.Split('=');
            if (int.TryParse(parte, out int n))
            {
                fotogramas = n;
            }
            else if (parte.StartsWith("clic:"))
            {
                clic = parte.Substring(5);
            }
            else if (eje.Length == 2)
            {
                // With the invariant culture, "0.5" parses the same on any machine locale.
                Input.ejes[eje[0]] = float.Parse(eje[1], CultureInfo.InvariantCulture);
            }
            else if (System.Enum.TryParse(parte, out KeyCode tecla))
            {
                Input.teclas.Add(tecla);
            }
        }
        // The click goes to the first MonoBehaviour in creation order that sits on an object
        // active in the hierarchy and whose type has a public method of that name;
        // GetMethod(string) sees only public methods. With no match, the click is dropped. It is
        // sent before the frames run.
        MonoBehaviour boton = Todos<MonoBehaviour>().FirstOrDefault(b => clic != null && b.gameObject.activoEnJerarquia && b.GetType().GetMethod(clic) != null);
        if (boton != null)
        {
            Motor.Mensaje(boton, clic);
        }
        // The frames stop early once a script has quit.
        for (int i = 0; i < fotogramas && !Motor.salir; i++)
        {
            Motor.Fotograma();
        }
        return Estado();
    }

    /// <summary>
    /// Motor.objetos is walked lazily on each enumeration, in creation order. Objects taken off
    /// that list, such as destroyed ones or the crate templates in Combinacion, are never returned.
    /// </summary>
    public static IEnumerable<T> Todos<T>()
    {
        return Motor.objetos.SelectMany(objeto => objeto.componentes.OfType<T>());
    }

    static string Estado()
    {
        // Time is frames times the fixed 0.02 s step, so 50 frames print t=1.00.
        string estado = Motor.escena + " t=" + (Motor.fotograma * Time.deltaTime).ToString("0.00");
        foreach (Dinosaurio din in Todos<Dinosaurio>())
        {
            // giro is the rotation's y field, which in these stubs holds a yaw angle in degrees.
            estado += "\n" + din.gameObject.tag + " " + din.transform.position + " giro " + din.transform.rotation.y + " vida " + din.vida + " danio " + din.danioMinimo + " critico " + din.critico + " velocidad " + din.velocidadNormal;
        }
        foreach (boss jefe in Todos<boss>())
        {
            estado += "\nboss " + jefe.transform.position + " vida " + jefe.vida + (jefe.gameObject.activeSelf ? " activo" : " inactivo");
        }
        foreach (MonoBehaviour otro in Todos<MonoBehaviour>().Where(m => m is IASerpiente || m is enemigo || m is camaraSigue))
        {
            estado += "\n" + otro.gameObject.name + " " + otro.transform.position;
        }
        estado += "\ncajas " + Todos<cajas>().Count() + "; se ven:";
        // A Canvas or Image counts as seen only when it is enabled and its object is active in the
        // hierarchy, so hidden panels are left out.
        foreach (Behaviour ui in Todos<Behaviour>().Where(b => (b is Canvas || b is Image) && b.enabled && b.gameObject.activoEnJerarquia))
        {
            estado += " " + ui.gameObject.name;
        }
        return estado;
    }

    /// <summary>
    /// The parent is set before the position because the position setter converts a world position
    /// into the parent's frame. The given x and z therefore end up as world coordinates; a null
    /// parent leaves the object at the root.
    /// </summary>
    static GameObject Nuevo(string nombre, GameObject padre, float x, float z)
    {
        GameObject objeto = new GameObject(nombre);
        objeto.transform.parent = padre?.transform;
        objeto.transform.position = new Vector3(x, 0, z);
        return objeto;
    }

    static void Menu()
    {
        new GameObject("botones").AddComponent<botonesMenu>();
    }

    /// <summary>
    /// With boton set, the panel also gets a VolverMenu pointing at the given root. Panels start
    /// inactive, so they neither show in Estado nor take clicks until a script activates them.
    /// </summary>
    static GameObject Panel(string nombre, GameObject objetos, bool boton)
    {
        GameObject panel = Nuevo(nombre, objetos, 0, 0);
        panel.AddComponent<Image>();
        if (boton)
        {
            panel.AddComponent<VolverMenu>().objetos = objetos;
        }
        panel.SetActive(false);
        return panel;
    }

    static void Escena()
    {
        // Objects under this root share its fate on a scene change, because both the kept flag and
        // removal follow the hierarchy. The boss, the transition, the snake and the chaser are
        // made at the root level instead.
        GameObject objetos = new GameObject("objetos");
        objetos.AddComponent<PasarEscena>();
        ControlGeneral cg = Nuevo("ControlGeneral", objetos, 0, 0).AddComponent<ControlGeneral>();
        cg.gameObject.tag = "controlGeneral";
        cg.cv = Nuevo("cv", objetos, 0, 0).AddComponent<Canvas>();
        cg.cv.gameObject.tag = "cv";
        cg.cv2 = Nuevo("cv2", objetos, 0, 0).AddComponent<Canvas>();
        cg.cv2.gameObject.tag = "cv2";
        cg.danioImagen = Nuevo("danio1", objetos, 0, 0).AddComponent<Image>();
        cg.vidaImagen = Nuevo("vida1", objetos, 0, 0).AddComponent<Image>();
        cg.criticoImagen = Nuevo("critico1", objetos, 0, 0).AddComponent<Image>();
        cg.danioImagenp2 = Nuevo("danio2", objetos, 0, 0).AddComponent<Image>();
        cg.vidaImagenp2 = Nuevo("vida2", objetos, 0, 0).AddComponent<Image>();
        cg.criticoImagenp2 = Nuevo("critico2", objetos, 0, 0).AddComponent<Image>();

        // The boss starts at (0, 0, 30) with a collider of radius 3.
        boss jefe = Nuevo("boss", null, 0, 30).AddComponent<boss>();
        jefe.gameObject.tag = "serpiente";
        jefe.gameObject.AddComponent<Collider>().radius = 3;
        jefe.nav = jefe.gameObject.AddComponent<NavMeshAgent>();
        jefe.nav.stoppingDistance = 5;
        jefe.anim = jefe.gameObject.AddComponent<Animation>();
        jefe.animacionAtaque = "golpe boss";
        jefe.audPegar = jefe.gameObject.AddComponent<AudioSource>();
        jefe.sonidoPegar = new AudioClip { name = "pegar" };
        jefe.danio = 10;
        jefe.vida = 60;
        jefe.tS = Nuevo("transicion", null, 0, 0).AddComponent<transicionEscena>();

        Dinosaurio p1 = Nuevo("dragon", objetos, -4, 0).AddComponent<Dinosaurio>();
        p1.gameObject.tag = "player1";
        p1.gameObject.AddComponent<Collider>();
        p1.player1 = true;
        p1.velocidadNormal = 10;
        p1.velocidadCorrer = 20;
        p1.velocidadMovimiento = 3;
        p1.danioMinimo = 10;
        p1.critico = 15;
        p1.vida = 100;
        // The hit box is a child 2 units ahead of the dragon, at (-4, 0, 2), so it moves with it.
        // With radius 2 it overlaps a boss 4 ahead of the dragon, since their centres are 2 apart,
        // under 2 + 3.
        p1.colider = Nuevo("golpe", p1.gameObject, -4, 2);
        p1.colider.AddComponent<Collider>().radius = 2;
        p1.colider.AddComponent<danioColision>().dinoPropio = p1;
        p1.cv = cg.cv;
        p1.cv2 = cg.cv2;
        p1.cg = cg;
        p1.anim = p1.gameObject.AddComponent<Animation>();
        p1.animacionCaminar = "caminar";
        p1.slid = Nuevo("vida", p1.gameObject, -4, 0).AddComponent<Slider>();
        p1.numeroVida = p1.slid.gameObject.AddComponent<Text>();
        // One AudioSource serves all six sound fields; the stub prints the clip names, which tell
        // the sounds apart.
        p1.audCaminarp1 = p1.audAtacarp1 = p1.audMuertep1 = p1.audCaminarp2 = p1.audAtacarp2 = p1.audMuertep2 = p1.gameObject.AddComponent<AudioSource>();
        p1.Sonidocaminar = new AudioClip { name = "pasos dragon" };
        p1.sonidoDragonGolpe = new AudioClip { name = "golpe dragon" };
        p1.sonidoDragonMuerte = new AudioClip { name = "muerte dragon" };
        p1.SonidocaminarFantasma = new AudioClip { name = "pasos fantasma" };
        p1.sonidoGolpeFantasma = new AudioClip { name = "golpe fantasma" };
        p1.sonidoMuerteFantasma = new AudioClip { name = "muerte fantasma" };
        p1.bsScript = jefe;
        // The panels hang from the root rather than from the dragon, so they outlive it and stay
        // shared with the copy below.
        p1.gameover1 = Panel("gameover1", objetos, false);
        p1.gameover2 = Panel("gameover2", objetos, false);
        p1.volverMenup1 = Panel("volverMenup1", objetos, true);
        p1.volverMenup2 = Panel("volverMenup2", objetos, true);

        // The copy takes the dragon with its hit box and health bar. Fields that point at copied
        // parts are redirected, so p2 gets its own colider, slider, text, animation and sound.
        // Fields that point outside the dragon (cg, cv, cv2, the boss, the panels) stay shared.
        Dinosaurio p2 = Object.Instantiate(p1.gameObject, new Vector3(6, 0, 0), p1.transform.rotation).GetComponent<Dinosaurio>();
        // Setting the parent keeps the local position. The copy stays at world (6, 0, 0) only
        // because the root sits at the origin, unturned.
        p2.transform.parent = objetos.transform;
        p2.transform.Rotate(new Vector3(0, 180, 0));
        // After the 180° turn, the setter stores world (6, 0, 2) as local (0, 0, -2).
        p2.colider.transform.position = new Vector3(6, 0, 2);
        p2.gameObject.name = "fantasma";
        p2.gameObject.tag = "player2";
        p2.player1 = false;
        p2.player2 = true;
        jefe.dcp1 = jefe.tS.danioCP1 = p1.colider.GetComponent<danioColision>();
        jefe.dcp2 = jefe.tS.danioCP2 = p2.colider.GetComponent<danioColision>();

        // Two cameras come from one loop: camara1 gets player1b set and camara2 does not.
        foreach (bool primera in new[] { true, false })
        {
            camaraSigue camara = Nuevo(primera ? "camara1" : "camara2", objetos, 0, 0).AddComponent<camaraSigue>();
            camara.gameObject.AddComponent<Camera>();
            camara.transform.position = new Vector3(0, 20, 0);
            camara.player1 = p1.transform;
            camara.player2 = p2.transform;
            camara.player1b = primera;
        }

        // The snake and the chaser get no Collider, so Motor's overlap test never reports them.
        IASerpiente serpiente = Nuevo("serpiente", null, -40, 60).AddComponent<IASerpiente>();
        serpiente.nav = serpiente.gameObject.AddComponent<NavMeshAgent>();
        serpiente.anim = serpiente.gameObject.AddComponent<Animation>();
        serpiente.animacionAtaque = "morder";
        serpiente.animacionCaminar = "reptar";
        serpiente.audVeneno = serpiente.gameObject.AddComponent<AudioSource>();
        serpiente.sonidoVeneno = new AudioClip { name = "veneno" };
        serpiente.danio = 2;
        serpiente.vida = 50;

        enemigo perseguidor = Nuevo("perseguidor", null, 30, -30).AddComponent<enemigo>();
        perseguidor.nav = perseguidor.gameObject.AddComponent<NavMeshAgent>();
        perseguidor.nav.stoppingDistance = 2;
        perseguidor.player1 = p1.transform;
        perseguidor.player2 = p2.transform;
        // escena gets the crate spawner too. escena2's builder runs only Cajas, so everything else
        // there must come over from this scene.
        Cajas();
    }

    static void Cajas()
    {
        spawns sp = new GameObject("spawns").AddComponent<spawns>();
        // The anchors lie 15 units toward -z from each player's start, x -4 and x 6.
        sp.cajas1 = Nuevo("cajas1", null, -4, -15).transform;
        sp.cajas2 = Nuevo("cajas2", null, 6, -15).transform;
        sp.combinacionesCajas = new[] { Combinacion(20, 5, 5, 2), Combinacion(10, 3, 8, 4) };
    }

    /// <summary>
    /// Builds a template trio of crates that share one set of values. The flags make crate 0 the
    /// life and speed crate, crate 1 the damage crate and crate 2 the critical crate, at x offsets
    /// -2, 0 and 2 from the root. The template is reachable only through combinacionesCajas.
    /// </summary>
    static GameObject Combinacion(int vida, int danio, int critico, int velocidad)
    {
        GameObject raiz = new GameObject("combinacion");
        // The GameObject constructor registers every object, so the root and each crate are taken
        // off Motor.objetos right away. Frames then never run their scripts, collide with them or
        // count them.
        Motor.objetos.Remove(raiz);
        cajas[] trio = new cajas[3];
        for (int i = 0; i < 3; i++)
        {
            trio[i] = Nuevo("caja", raiz, 2 * i - 2, 0).AddComponent<cajas>();
            Motor.objetos.Remove(trio[i].gameObject);
            trio[i].gameObject.AddComponent<Collider>();
            trio[i].aud = trio[i].gameObject.AddComponent<AudioSource>();
            trio[i].sonidoCajas = new AudioClip { name = "caja" };
            trio[i].vida = vida;
            trio[i].danio = danio;
            trio[i].critico = critico;
            trio[i].velocidad = velocidad;
            trio[i].vidab = trio[i].velocidadb = i == 0;
            trio[i].daniob = i == 1;
            trio[i].criticob = i == 2;
        }
        // Sibling links are set after the loop, because crates 1 and 2 do not exist yet while
        // crate 0 is being made.
        foreach (cajas caja in trio)
        {
            caja.cajaM = trio[0].gameObject;
            caja.cajaB = trio[1].gameObject;
            caja.cajaN = trio[2].gameObject;
        }
        return raiz;
    }
}

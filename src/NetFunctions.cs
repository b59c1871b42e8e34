/*
 * Connects the planning screen to the hosting web page. On start it calls the page. Public methods
 * that take one string then turn the page's ';', ',' and '%' separated text into catalogue
 * modules, questionnaires, module states and a saved plan, all held in lists on MainScript.
 * SendData walks the same lists in the same section order and posts the rebuilt string back, so
 * ReadData and SendData must keep one format. ReadData looks up every id in the catalogues, so
 * modules and questions must be loaded before a plan is read. Tarea groups questionnaire copies
 * under one setting, and drag_drop separately moves a square onto a target area.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// A module as placed in a plan: catalogue id and names, an enabled flag, and the questionnaires
/// set before and after it, with a scroll offset kept for each of the two lists.
/// </summary>
public class Modulo : IComparable {

    public string shortName;
    public string longName;

    public int iID;
    bool enabled;

    public List<Cuestionario> preList = new List<Cuestionario>();
    public List<Cuestionario> postList = new List<Cuestionario>();

    public Vector2 scrollPre = Vector2.zero;
    public Vector2 scrollPost = Vector2.zero;

    /// <summary>
    /// enabled defaults to true; ReadData builds every plan module enabled and then sets its state
    /// separately.
    /// </summary>
    public Modulo(int id, string lName, string sName, bool enabled = true) {
        iID = id;
        shortName = sName;
        longName = lName;

        this.enabled = enabled;
    }

    public void AddPre (Cuestionario cuest) {
        preList.Add (cuest);
    }

    public void AddPost(Cuestionario cuest) {
        postList.Add(cuest);
    }

    public void SetEnabled(bool enabled) {
        this.enabled = enabled;
    }
    public bool IsEnabled() {
        return enabled;
    }

    /// <summary>
    /// Orders modules by longName using string's culture-sensitive CompareTo; a null argument
    /// counts as smaller, so nulls sort first.
    /// </summary>
    public int CompareTo(object obj) {
        if (obj == null) {
            return 1;
        }

        Modulo otherModulo = obj as Modulo;

        return longName.CompareTo(otherModulo.longName);
    }
}

public class NetFunctions : MonoBehaviour {
	public GUIText debug;
	public GameObject goMain;
    /// <summary>
    /// Cached in Start; every read method and SendData go through it, so none of them may run
    /// before Start.
    /// </summary>
    MainScript scrMain;

    // Use this for initialization

    void Start () {
		scrMain = goMain.GetComponent<MainScript>();
		
        // Calls the page's cargadatos function only after MainScript is cached, so anything the
        // page sends in reply finds scrMain set.
        Application.ExternalCall("cargadatos", string.Empty);
    }

    /// <summary>
    /// Each ';' entry must have exactly three comma fields with a numeric id, or it is dropped;
    /// "7,Breathing,BR;" splits into "7,Breathing,BR" and a trailing "", and only the first becomes
    /// a module, so names cannot contain commas.
    /// </summary>
    public void ReadModules (string data) {
        Debug.Log("modulos:" + data);

        string[] strMod = data.Split(';');
        foreach (string dat in strMod) {
            // iModId,longName,shortName

            string[] iModAux = dat.Split(',');
            if (iModAux.Length != 3) {
                continue;
            }
            int iModId = -1;
            // Convert.ToInt32 throws on text such as "x7" or on numbers beyond the int range; the
            // catch drops only that entry and the loop goes on.
            try {
                iModId = Convert.ToInt32(iModAux[0]);
            }
            catch {
                continue;
            }

            scrMain.AddModule(new Modulo(iModId, iModAux[1], iModAux[2], true));
        }
    }

    /// <summary>
    /// Hands every ';' piece to MainScript in order, including the empty piece after a trailing
    /// ';'. ReadData later takes the state at a module's position and treats "0" as disabled, so
    /// states must arrive before the plan and in the plan's module order.
    /// </summary>
    public void ReadEstadoModulos ( string data) {

        Debug.Log("datos:" + data);
        string[] dataModEstado = data.Split(';');
        foreach (string dat in dataModEstado) {
            Debug.Log("datosdentro:" + dat);
            scrMain.AddEstado(dat);
        }

    }
    /// <summary>
    /// Same parsing as ReadModules, but builds catalogue questionnaires; a wrong field count or a
    /// non-numeric id skips the entry.
    /// </summary>
    public void ReadQuestions(string data) {
        string[] strQuest = data.Split(';');
        foreach (string dat in strQuest) {
            // iQuestId,longName,shortName
            string[] iQuestAux = dat.Split(',');
            if (iQuestAux.Length != 3) {
                continue;
            }
            int iQuestId = -1;
            try {
                iQuestId = Convert.ToInt32(iQuestAux[0]);
            }
            catch {
                continue;
            }

            scrMain.AddCuestion(new Cuestionario(iQuestId, iQuestAux[1], iQuestAux[2], false));
        }
    }

    /// <summary>
    /// Rebuilds a saved plan from up to seven '%' sections in the order SendData writes them:
    /// pre-session, pre list, session modules, post list, follow-up, post-session and a second
    /// module list. The read stops early when the string ends before a section. Ids missing from
    /// the catalogue are dropped. The MainScript lists are only appended to, so reading twice
    /// duplicates entries.
    /// </summary>
    public void ReadData(string data) {
        Debug.Log("Leemos: "+data);

        // Separamos cada tarea por '%'
        string[] strTareas = data.Split('%');

        // Si no hay ninguna tarea, acabamos
        if (strTareas.Length == 0) {
            return;
        }

        // Leemos cuestionarios de la pre-sesion, que siempre está puesta
        string[] tok = strTareas[0].Split(';');
        foreach (string dat in tok) {
            string[] iQuestAux = dat.Split(',');
            if (iQuestAux.Length == 0) {
                continue;
            }
            // Each entry is "id,type,value". "12,T,30" gives iTipo 0 and strValor "30", while
            // "12,S,-1" gives iTipo 1 with toggleSiempre set. Any type letter other than "T"
            // counts as yes/no.
            Cuestionario cues1 = scrMain.GetCuestionario(iQuestAux[0]);
            if (cues1 != null) {
                // A new Cuestionario is built from the catalogue entry's id and names, so settings
                // written on it stay off the catalogue entry.
                Cuestionario cuest = new Cuestionario(cues1.iID, cues1.longName, cues1.shortName, false);
                if (iQuestAux.Length > 1) {
                    if (iQuestAux[1] == "T") {
                        cuest.iTipo = 0;
                    }
                    else {
                        cuest.iTipo = 1;
                    }
                }
                if (iQuestAux.Length > 2) {
                    cuest.strValor = iQuestAux[2];
                    if (cuest.strValor == "-1") {
                        cuest.toggleSiempre = true;
                    }
                }
                scrMain.preSesionList.Add(cuest);
            }
        }
        if (strTareas.Length == 1) {
            return;
        }
        // Leemos la pre-lista
        tok = strTareas[1].Split(';');
        foreach (string dat in tok) {
            // The pre list holds bare ids, so each ';' piece is looked up whole.
            Cuestionario cues1 = scrMain.GetCuestionario(dat);
            if (cues1 != null) {
                Cuestionario cuest = new Cuestionario(cues1.iID, cues1.longName, cues1.shortName, false);
                scrMain.preList.Add(cuest);
            }
        }
        if (strTareas.Length == 2) {
            return;
        }

        // Leemos los módulos
        tok = strTareas[2].Split('$');
        // Counts only modules found in the catalogue, so the n-th recognised module takes the n-th
        // state; an unknown module id does not use up a state.
        int iEnabledModulo = 0;
        foreach (string dat in tok) {
            // Each entry reads "preIds#moduleId#postIds"; the empty piece after the final '$' has
            // fewer than three parts and is skipped.
            string[] datMod = dat.Split('#');
            if (datMod.Length < 3) {
                continue;
            }
            Modulo mod1 = scrMain.GetModulo(datMod[1]);
            Modulo mod2 = null;
            if (mod1 != null) {
                mod2 = new Modulo(mod1.iID, mod1.longName, mod1.shortName, true);
            }
            else {
                continue;
            }
            // Only the exact state "0" disables the module; any other state leaves it enabled.
            if ("0" == scrMain.GetEstado(iEnabledModulo))
            {
                mod2.SetEnabled(false);
               

            }
            else {
                mod2.SetEnabled(true);

            }


            // PreModulo#IdModulo#PostModulo
            string[] iQuestAux = datMod[0].Split(',');
            foreach (string idQuest in iQuestAux) {
                Cuestionario cues1 = scrMain.GetCuestionario(idQuest);
                if (cues1 != null) {
                    Cuestionario cuest = new Cuestionario(cues1.iID, cues1.longName, cues1.shortName, false);
                    mod2.AddPre(cuest);
                }
            }

            iQuestAux = datMod[2].Split(',');
            foreach (string idQuest in iQuestAux) {
                Cuestionario cues1 = scrMain.GetCuestionario(idQuest);
                if (cues1 != null) {
                    Cuestionario cuest = new Cuestionario(cues1.iID, cues1.longName, cues1.shortName, false);
                    mod2.AddPost(cuest);
                }
            }
            iEnabledModulo++;

            scrMain.sesionList.Add(mod2);
        }
        if (strTareas.Length == 3) {
            return;
        }
        // Leemos post-lista
        tok = strTareas[3].Split(';');
        foreach (string dat in tok) {
            Cuestionario cues1 = scrMain.GetCuestionario(dat);
            if (cues1 != null) {
                Cuestionario cuest = new Cuestionario(cues1.iID, cues1.longName, cues1.shortName, false);
                scrMain.postList.Add(cuest);
            }
        }
        if (strTareas.Length == 4) {
            return;
        }
        // Leemos cuestionarios de seguimiento
        tok = strTareas[4].Split(';');
        // Follow-up entries use the same id,type,value layout, but a value of "-1" stays plain
        // text and does not set toggleSiempre.
        foreach (string dat in tok) {
            string[] iQuestAux = dat.Split(',');
            if (iQuestAux.Length == 0) {
                continue;
            }
            Cuestionario cues1 = scrMain.GetCuestionario(iQuestAux[0]);
            if (cues1 != null) {
                Cuestionario cuest = new Cuestionario(cues1.iID, cues1.longName, cues1.shortName, false);
                if (iQuestAux.Length > 1) {
                    if (iQuestAux[1] == "T") {
                        cuest.iTipo = 0;
                    }
                    else {
                        cuest.iTipo = 1;
                    }
                }
                if (iQuestAux.Length > 2) {
                    cuest.strValor = iQuestAux[2];

                }
                scrMain.seguimientoList.Add(cuest);
            }
        }
        if (strTareas.Length == 5) {
            return;
        }
        // Leemos cuestionarios de la post-sesion, que siempre está puesta
        tok = strTareas[5].Split(';');
        // Post-session entries mirror the pre-session section, including the "-1" toggle.
        foreach (string dat in tok) {
            string[] iQuestAux = dat.Split(',');
            if (iQuestAux.Length == 0) {
                continue;
            }
            Cuestionario cues1 = scrMain.GetCuestionario(iQuestAux[0]);
            if (cues1 != null) {
                Cuestionario cuest = new Cuestionario(cues1.iID, cues1.longName, cues1.shortName, false);
                if (iQuestAux.Length > 1) {
                    if (iQuestAux[1] == "T") {
                        cuest.iTipo = 0;
                    }
                    else {
                        cuest.iTipo = 1;
                    }
                }
                if (iQuestAux.Length > 2) {
                    cuest.strValor = iQuestAux[2];
                    if (cuest.strValor == "-1") {
                        cuest.toggleSiempre = true;
                    }
                }
                scrMain.postSesionList.Add(cuest);
            }
        }
        if (strTareas.Length == 6) {
            return;
        }
        
        // Leemos los módulos
        tok = strTareas[6].Split(',');
        // Here each comma piece is a module id, optionally followed by "#0", which disables that
        // module; without the suffix it stays enabled.
        foreach (string dat in tok) {
            string[] datMod = dat.Split('#');
            Modulo mod1 = scrMain.GetModulo(datMod[0]);
            Modulo mod2 = null;
            if (mod1 != null) {
                mod2 = new Modulo(mod1.iID, mod1.longName, mod1.shortName, true);
            }
            else {
                continue;
            }
            if (datMod.Length > 1 && "0" == datMod[1]) {
                mod2.SetEnabled(false);
            }

            scrMain.sesionList0.Add(mod2);
        }

    }

    /// <summary>
    /// Serialises the MainScript lists into the seven '%' sections ReadData reads and passes the
    /// string to the page's guardar function. Each entry is followed by its separator. Nothing is
    /// escaped, so names and yes/no messages must not contain ',', ';', '#', '$' or '%' if they are
    /// to read back intact.
    /// </summary>
    public void SendData() {
        /* 
        *     FORMATO ***************
        *  - Se envían los módulos como parte de la tarea, así que no tienen un "send" distinto
        *  - Se envía la lista de cuestionarios de pre y post sesión.
        *  - Se separan con '%'. Se da por sentado que en todas siempre se envían las 2 tareas.
        *  - Se separan los datos con ';'.
        *  - Cada cuestionario se separa por ','. El primer cuestionario es el iID, el segundo el tipo
        *     ('T' es tiempo, 'S' es si/no), el valor tiene un tipo opcional:
        *     - En tiempo es el número de minutos.
        *     - En si/no es un string con el mensaje.
        */
        string data = string.Empty;
        string strTipo = string.Empty;
        foreach (Cuestionario cuest in scrMain.preSesionList) {
            if (cuest.iTipo == 1) {
                strTipo = "S";
            }
            else {
                strTipo = "T";
            }
            // The toggle is stored by overwriting strValor with "-1" on the list's own object,
            // which ReadData checks to restore toggleSiempre; the earlier value is lost.
            if (cuest.toggleSiempre) {
                cuest.strValor = "-1";
            }
            // Id 4, yes/no, message "Ready?" becomes "4,S,Ready?;".
            data += (cuest.iID + "," + strTipo + "," + cuest.strValor + ";");
        }
        data += "%";
        foreach (Cuestionario cuest in scrMain.preList) {
            data += (cuest.iID + ";");
        }
        // Module enabled states are not part of the next section; ReadData takes them from the
        // separate state list.
        data += "%";
        // Asumimos que se envían todos los módulos
        foreach (Modulo mod in scrMain.sesionList) {
            foreach (Cuestionario cuest in mod.preList) {
                data += (cuest.iID + ",");
            }
            // A module with pre ids 2 and 3, id 9 and post id 5 gives "2,3,#9#5,$". The trailing
            // commas leave empty pieces that ReadData passes to the catalogue lookup.
            data += "#" + mod.iID + "#";
            foreach (Cuestionario cuest in mod.postList) {
                data += (cuest.iID + ",");
            }
            data += "$";
        }
        data += "%";
        foreach (Cuestionario cuest in scrMain.postList) {
            data += (cuest.iID + ";");
        }
        data += "%";
        // Follow-up entries have no toggle, so strValor is written as it stands.
        foreach (Cuestionario cuest in scrMain.seguimientoList) {
            if (cuest.iTipo == 1) {
                strTipo = "S";
            }
            else {
                strTipo = "T";
            }
            data += (cuest.iID + "," + strTipo + "," + cuest.strValor + ";");
        }
        data += "%";
        foreach (Cuestionario cuest in scrMain.postSesionList) {
            if (cuest.iTipo == 1) {
                strTipo = "S";
            }
            else {
                strTipo = "T";
            }
            if (cuest.toggleSiempre) {
                cuest.strValor = "-1";
            }
            data += (cuest.iID + "," + strTipo + "," + cuest.strValor + ";");
        }
        data += "%";
        // Each module id, with "#0" when disabled, is followed by ',', matching the comma split
        // ReadData uses for this section.
        foreach (Modulo mod in scrMain.sesionList0)
        {
            data += (mod.iID + (mod.IsEnabled() ? "" : "#0") + ",");
        }
        // The closing '%' adds an empty eighth section, which ReadData never reads.
        data += "%";
        Application.ExternalCall("guardar", data);
    }
}

// Archivo de interfaz para una tarea
// Está agrupada en los módulos de pre-sesion y post-sesion, y en principio no se contempla
//  cambiarla de grupo de cuestionarios, y que pueda pertenecer a pre y post.....
public class Tarea {

    // Tipo T: tiempo, S: si/no, R:resson
    public int iTipo;
    public int iValor;
    public string strValor;

    /// <summary>
    /// Holds copies, not the passed objects. Both the constructor and AddCuestionario build a new
    /// Cuestionario from the id and names only, so a copy's type and value are not taken from the
    /// argument.
    /// </summary>
    public List<Cuestionario> cuestionarios = new List<Cuestionario>();

    public Vector2 scrollCuest = Vector2.zero;


    public Tarea (Cuestionario cuest) {
        
        strValor = string.Empty;
        cuestionarios.Add(new Cuestionario(cuest.iID, cuest.longName, cuest.shortName, false));
    }


    public void AddCuestionario(Cuestionario cuest) {

        cuestionarios.Add(new Cuestionario(cuest.iID, cuest.longName, cuest.shortName, false));
    }

    public void SetValor (int valor) {
        iValor = valor;
    }
    public void SetTipo(int tipo) {
        iTipo = tipo;
    }
}

/// <summary>
/// Drags one square onto a target square with immediate-mode GUI, keeping all its state to itself
/// and touching no planning data.
/// </summary>
public class drag_drop:MonoBehaviour
{

    /// <summary>
    /// True between a left-button press and its release; while set, every OnGUI pass moves the
    /// square after the pointer.
    /// </summary>
    bool  bMove;
    int origen_x;
    int origen_y;

Rect r_drageado;
Rect r_destino;

/// <summary>
/// Pointer and square positions captured at the press; their difference is the grab offset held for
/// the whole drag.
/// </summary>
Vector2 ratonIni = new Vector2(0.0f,0.0f);
Vector2 origenIni = new Vector2(0.0f,0.0f);

Texture2D tex1;
Texture2D tex2;

    // Use this for initialization
    void Start () {
	
        tex1 =new Texture2D(1,1);
        tex2 = new Texture2D(1,1);
        origen_x=10;
        origen_y=10;
        r_drageado=new Rect(origen_x,origen_y,50,50);
        // The target spans 150 to 250 on both axes.
        r_destino=new Rect(150,150,100,100);

    }
	
    // Update is called once per frame
    void Update () {
	
    }


    void OnGUI(){

        GUI.DrawTexture(r_drageado,tex1);
        GUI.DrawTexture(r_destino,tex2);



        // Any left press starts a drag, even one outside the square.
        if ((Event.current.button==0)&&( Event.current.type==EventType.MouseDown)){
            bMove=true;
            origenIni=new Vector2(origen_x,origen_y);
            ratonIni=Event.current.mousePosition;
        }
    



        if ((Event.current.button==0)&&( Event.current.type==EventType.MouseUp)){
            bMove=false;
            if(r_destino.Contains(Event.current.mousePosition))
            {
                print ("soltado en el destino deseado");
                // 175 centres the 50-wide square in the target: 150 + (100 - 50) / 2 = 175.
                origen_x=175;
                origen_y=175;
                r_drageado=new Rect(origen_x,origen_y,r_drageado.width,r_drageado.height);
            }
            else
            {
                print ("NO soltado en el destino deseado");
                // A drop anywhere else sends the square back to its start at 10,10.
                origen_x=10;
                origen_y=10;
                r_drageado=new Rect(origen_x,origen_y,r_drageado.width,r_drageado.height);
            }
        }
    // Runs after the release check, so on the release pass bMove is already false and the snapped
    // position is not overwritten.
    if (bMove){
            aplicaMove();
    }

    }






    /// <summary>
    /// Keeps the grab offset: the new origin is the pointer minus (press point minus start origin).
    /// Pressing at (30,25) on a square at (10,10) gives an offset of (20,15), so a pointer at
    /// (100,80) puts the square at (80,65). The int cast drops fractional pixels.
    /// </summary>
    void aplicaMove(){
            //calculo el nuevo x
        origen_x= (int) (Event.current.mousePosition.x-(ratonIni.x-origenIni.x));
            //calculo el nuevo y
        origen_y=(int) (Event.current.mousePosition.y-(ratonIni.y-origenIni.y));

        r_drageado=new Rect(origen_x,origen_y,r_drageado.width,r_drageado.height);




    }





}

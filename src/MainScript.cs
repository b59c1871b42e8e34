/*
 * Builds a drag-and-drop editor in Unity's immediate-mode GUI for laying out a session:
 * questionnaires and modules are dragged from a tabbed source list on the right into destination
 * windows for pre-session, post-session, pre, post, follow-up, treatment modules and welcome
 * modules. Questionnaires can also be dropped onto the pre or post slot of an enabled treatment
 * module. Each frame, OnGUI draws every window; a held source button sets the selection and drag
 * flag, and on left-button release Update hit-tests the cursor against the window rectangles and
 * appends a fresh copy to the matching list. Reordering and deleting happen inside the window
 * callbacks, with deletion deferred to a modal yes/no dialog through shared pending-delete fields.
 * Start must run first to build the rectangles from the screen size and fill the source lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every layout rectangle is derived from the screen size read once in Start, so all windows keep
/// their first-frame geometry afterwards.
/// </summary>
public class MainScript : MonoBehaviour
{
	/// <summary>
	/// Assigned to GUI.skin on every OnGUI pass; the named styles such as "VentanaBlanca",
	/// "BoxModulo" and "BtBorrar" are looked up in this skin.
	/// </summary>
	public GUISkin skin;
	
	/// <summary>
	/// While a source button is held, this references the source item itself; Update clears it on
	/// the next left-button release and drops only copies into the destinations.
	/// </summary>
	private Cuestionario selectedCuestionario;
	private Modulo selectedModulo;
	/// <summary>
	/// Each rectangle is both the window position passed to GUI.Window and, in Update, the drop
	/// target for hit testing, so both uses must stay in the same top-left-origin screen space.
	/// </summary>
	private Rect rectCuestionarios, rectModulos, rectPreSesion, rectPostSesion, rectPre, rectPost, rectModulosSesion, rectModulosSesion0, rectSeguimiento;
	
	//Lista de los cuestionarios y modulos disponibles
	private List<Cuestionario> cuestionariosList=new List<Cuestionario>();
	/// <summary>
	/// Both source lists are sorted once in Start with the element types' default comparer; later
	/// additions through AddModule and AddCuestion are appended unsorted.
	/// </summary>
	private List<Modulo> modulosList = new List<Modulo>();

	//Lista de los cuestionarios de la parte de pre-sesion, post-session, pre-sesion, post-sesion, seguimiento
	//y la de los modulos de la sesion que se quiere crear
	public List<Cuestionario> preSesionList = new List<Cuestionario>();
	public List<Cuestionario> preList = new List<Cuestionario>();
	public List<Modulo> sesionList = new List<Modulo>();
	/// <summary>
	/// Holds the modules shown in the welcome-module window; unlike sesionList, its entries get no
	/// pre or post questionnaire slots.
	/// </summary>
	public List<Modulo> sesionList0 = new List<Modulo>();
	public List<Cuestionario> postList = new List<Cuestionario>();
	public List<Cuestionario> seguimientoList = new List<Cuestionario>();
	public List<Cuestionario> postSesionList = new List<Cuestionario>();
    /// <summary>
    /// Touched only through AddEstado and GetEstado.
    /// </summary>
    public List<string> estadomodulo = new List<string>();

	//variables para la posiscion del raton y el tamanyo de la pantalla
	private Vector2 screenSize;

    //Scroll de cada una de las areas de trabajo
    Vector2 scrollCuestionarios = Vector2.zero;
	/// <summary>
	/// Scroll positions live in fields because GUI.BeginScrollView returns the new position each
	/// pass and needs it back on the next pass.
	/// </summary>
	Vector2 scrollModulos = Vector2.zero;
	Vector2 scrollPreSesion = Vector2.zero;
	Vector2 scrollPostSesion = Vector2.zero;
	Vector2 scrollPre = Vector2.zero;
	Vector2 scrollPost = Vector2.zero;
	Vector2 scrollSeguimiento = Vector2.zero;
	Vector2 scrollModulosSesion= Vector2.zero;
	Vector2 scrollModulosSesion0= Vector2.zero;

	public GameObject receptor;
	/// <summary>
	/// Taken from receptor in Start, so receptor must carry a NetFunctions component before this
	/// script starts.
	/// </summary>
	private NetFunctions scrNet;
	
	/// <summary>
	/// Built lazily in OnGUI because GUI.skin may only be read inside OnGUI; they grey out disabled
	/// modules and their labels.
	/// </summary>
	[System.NonSerialized] GUIStyle guiDisabledBox;
	[System.NonSerialized] GUIStyle guiDisabledLabel; 
	/// <summary>
	/// Options for the two-column SelectionGrid rows, so iTipo is 0 for "Dia" and 1 for "Sesion".
	/// </summary>
	string[] cuestionTipo = {"Dia", "Sesion"};
    /// <summary>
    /// Selects the source tab: true shows the questionnaire list, false the module list.
    /// </summary>
    bool boolCuestionarios = true;
	
	private bool bMove; //variable para indicar si se esta arrastrando el raton con el boton izquierdo pulsado
	/// <summary>
	/// Cursor position in GUI coordinates as last written by aplicaMove; it is the top-left corner
	/// of the floating drag label.
	/// </summary>
	private int origen_x, origen_y; //posicion del elemento a arrstrar
	private Rect r_drageado, r_destino; //rectangulos que representan la nueva posicion del elemento arrastrado y el destino
	private Vector2 posicionRatonPantalla; //posicion del raton en la pantalla
	private Rect rectPestanya;
	private bool boolBorrandoCuestionario=false;
	private bool boolBorrandoModulo = false;
	/// <summary>
	/// Drag label text, holding the first 9 characters of the held item's longName.
	/// </summary>
	private string cadenaArrastrar;


	/// <summary>
	/// Pending-delete state: a row's delete button stores the owning list and the item, then raises
	/// a flag, and the modal's "SI" button performs the removal on a later frame.
	/// </summary>
	private List<Cuestionario> listaCuestionarioActual;
	private Cuestionario cuestionarioActual;
	private List<Modulo> listaModuloActual;
	private Modulo moduloActual;
	/// <summary>
	/// Confirmation dialog rectangle shared by both delete dialogs; cuadroBotonSi and cuadroBotonNo
	/// are relative to it.
	/// </summary>
	private Rect cuadroVentanaBorrar;
	private Rect cuadroBotonSi, cuadroBotonNo;

	private void Start()
	{
		// Uses the Camera attached to this GameObject; the white clear colour shows behind the GUI
		// windows.
		camera.backgroundColor=Color.white;
		
		origen_x=10;
		origen_y=10;
		r_drageado = new Rect(origen_x,origen_y,150,20);
		// Centres a dialog one fifth of the screen wide and one tenth high using integer division;
		// at 1920x1080 it is x=960-192=768, y=540-54=486, size 384x108.
		cuadroVentanaBorrar=new Rect( Screen.width/2-Screen.width/10,Screen.height/2-Screen.height/20,Screen.width/5,Screen.height/10);
		
		// Two buttons a quarter of the dialog wide, starting halfway down, at 1/8 and 5/8 of its
		// width; for a 384x108 dialog they sit at x=48 and x=240, y=54, size 96x36.
		cuadroBotonSi=new Rect(cuadroVentanaBorrar.width/8,cuadroVentanaBorrar.height/2,cuadroVentanaBorrar.width/4,cuadroVentanaBorrar.height/3);
		cuadroBotonNo=new Rect(5f*cuadroVentanaBorrar.width/8,cuadroVentanaBorrar.height/2,cuadroVentanaBorrar.width/4,cuadroVentanaBorrar.height/3);
		// Throws if receptor was not assigned in the Inspector.
		scrNet=receptor.GetComponent<NetFunctions>();
		screenSize=new Vector2(Screen.width,Screen.height);
		// Tab strip over the right-hand fifth of the screen, 2.5% of the screen width tall; at
		// 1920 wide it is x=1536, 384x48.
		rectPestanya=new Rect(screenSize.x*.8f,0,screenSize.x*.2f,screenSize.x*.025f);
        // The questionnaire and module windows share one rectangle below the tab strip, since
        // OnGUI draws only one of them at a time.
        rectCuestionarios = new Rect(screenSize.x * .8f, screenSize.x * .025f, screenSize.x * .2f,
            screenSize.y - screenSize.y * .04f);
		rectModulos = new Rect(screenSize.x * .8f, screenSize.x * .025f, screenSize.x * .2f,
			screenSize.y - screenSize.y * .04f);
		// The columns run left to right: 0-10% welcome modules (middle half of the height), 10-20%
		// pre, 20-50% split into pre-session (top quarter), treatment (middle half) and
		// post-session (bottom quarter), 50-60% post, 60-80% follow-up, and 80-100% the source
		// list.
		rectPreSesion=new Rect(screenSize.x*.2f, 0, screenSize.x*.3f, screenSize.y*.25f);
		rectPostSesion = new Rect(screenSize.x * .2f, screenSize.y*.75f, screenSize.x * .3f, screenSize.y * .25f);
		rectPre=new Rect(screenSize.x*.1f, 0, screenSize.x*.1f, screenSize.y);
		rectPost = new Rect(screenSize.x * .5f, 0, screenSize.x * .1f, screenSize.y);
		rectSeguimiento = new Rect(screenSize.x*.6f, 0, screenSize.x * .2f, screenSize.y);
		rectModulosSesion = new Rect(screenSize.x*.2f, screenSize.y * .25f, screenSize.x * .3f, screenSize.y * .5f);
		rectModulosSesion0 = new Rect(0, screenSize.y * .25f, screenSize.x * .1f, screenSize.y * .5f);
       
		int i = 0;
       
		// Generates ids 0 to 99; the two extra entries reuse ids 11 and 12, so a lookup by id
		// returns whichever comes first after sorting.
		for (i = 0; i < 100; i++)
		{
			cuestionariosList.Add(new Cuestionario(i,"Cuestionario: "+i, "CABCDE"+i, false));
		}
		cuestionariosList.Add (new Cuestionario(11,"AA Cuestionario: 11","123456789ABCDEEF", false));
		cuestionariosList.Add (new Cuestionario(12,"DD Cuestionario: 12M12 dsfaasdasdasdasdasdasdasdasdasdasdasdasdasdasdasdasdasdasd","123456789ABCDEEF", false));


		i = 0;
       for(i =0;i<100;i++)
       {
			modulosList.Add(new Modulo(i,"Modulo: "+i,"M"+i, true));
       }
		modulosList.Add (new Modulo(11,"AA Modulo: 11 12 dsfaasdasdasdasdasdasdasdasdasdasdasdasdasdasdasdasdasdasd","M11 sdsfaasdasdasdasdasdasdasdasdasdasdasdasdasdasdasdasdasdasd", true));
		modulosList.Add (new Modulo(12,"ZZ Modulo: 12 M12 dsfaasdasdasdasdasdasdasdasdasdasdasdasdasdasdasdasdasdasd","M12 dsfaasdasdasdasdasdasdasdasdasdasdasdasdasdasdasdasdasdasd", true));


		cuestionariosList.Sort();
		modulosList.Sort();

	}
	
	private void OnApplicationQuit()
	{
		// We are quitting so send all of the data to the server for this client
		if(null!=scrNet)
		{
			scrNet.SendData();
		}
	}

	private void Update()
	{
		//si se deja de pulsar el boton izquierdo del raton y antes se estaba sobre un elemento seleccionado comprovar si se ha soltado
		//dentro de algunna de las ventanas de destino, si es asi se insertara en la lista correspondiente y si no se borrará
		if (Input.GetMouseButtonUp(0))
		{
			// Modules are accepted only by the treatment and welcome windows; a release anywhere
			// else discards the drag, because the selection is cleared either way.
			if (selectedModulo != null)
			{
				// Input.mousePosition has its origin at the bottom-left while GUI rectangles use
				// the top-left, so y is flipped before the test.
				if (rectModulosSesion.Contains(new Vector2(Input.mousePosition.x, screenSize.y - Input.mousePosition.y)))
				{
					// Copies the id and names into a new enabled Modulo, so the dropped module
					// starts with empty pre and post lists rather than sharing the source object.
					sesionList.Add(new Modulo(selectedModulo.iID, selectedModulo.longName, selectedModulo.shortName, true));
				}
				else if (rectModulosSesion0.Contains(new Vector2(Input.mousePosition.x, screenSize.y - Input.mousePosition.y)))
				{
					sesionList0.Add(new Modulo(selectedModulo.iID, selectedModulo.longName, selectedModulo.shortName, true));
				}
				selectedModulo = null;
			}
			if (selectedCuestionario != null)
			{
				// The first matching rectangle in this chain wins; the Start layout keeps these
				// areas apart, so at most one usually matches.
				if (rectPreSesion.Contains(new Vector2(Input.mousePosition.x, screenSize.y - Input.mousePosition.y)))
				{
					preSesionList.Add(new Cuestionario(selectedCuestionario.iID, selectedCuestionario.longName, selectedCuestionario.shortName, false));
				}
				else if (rectPostSesion.Contains(new Vector2(Input.mousePosition.x, screenSize.y - Input.mousePosition.y)))
				{
					postSesionList.Add(new Cuestionario(selectedCuestionario.iID, selectedCuestionario.longName, selectedCuestionario.shortName, false));
				}
				else if (rectPre.Contains(new Vector2(Input.mousePosition.x, screenSize.y - Input.mousePosition.y)))
				{
					preList.Add(new Cuestionario(selectedCuestionario.iID, selectedCuestionario.longName, selectedCuestionario.shortName, false));
				}
				else if (rectPost.Contains(new Vector2(Input.mousePosition.x, screenSize.y - Input.mousePosition.y)))
				{
					postList.Add(new Cuestionario(selectedCuestionario.iID, selectedCuestionario.longName, selectedCuestionario.shortName, false));
				}
				else if (rectSeguimiento.Contains(new Vector2(Input.mousePosition.x, screenSize.y - Input.mousePosition.y)))
				{
					seguimientoList.Add(new Cuestionario(selectedCuestionario.iID, selectedCuestionario.longName, selectedCuestionario.shortName, false));
				}
				else if (rectModulosSesion.Contains(new Vector2(Input.mousePosition.x, screenSize.y - Input.mousePosition.y)) && sesionList.Count>0)
				{
					
					//Obtengo el valor x con la posicion donde se ha soltado el raton, le resto el rectangulo en el que estan los modulos de la primera sesion,
					//ajusto la posicion con respecto al scroll, y divido entre el tamanyo de cada modulo, el valor resultante será a cual de los modulos se esta señalando
					
					float pos = Input.mousePosition.x - rectModulosSesion.x;
					pos += scrollModulosSesion.x;
					int numModulo=(int)(pos/125);

					
					// Ignores drops past the last module and on disabled modules, which accept no
					// questionnaires.
					if(sesionList.Count>numModulo&&sesionList[numModulo].IsEnabled())
					{
						//Obtengo el valor y de los modulos de la primera sesion otorgar cuestionario pre o post
						//Si es mayor la y la del raton que su ccordenada añado un cuestionario post, en caso contrario un pre
						float compare=rectModulosSesion.y + rectModulosSesion.height / 2;
						if(screenSize.y - Input.mousePosition.y>compare)
						{
							sesionList[numModulo].AddPost(new Cuestionario(selectedCuestionario.iID, selectedCuestionario.longName, selectedCuestionario.shortName, false));
						}
						else
						{
							sesionList[numModulo].AddPre(new Cuestionario(selectedCuestionario.iID, selectedCuestionario.longName, selectedCuestionario.shortName, false));
						}
					}
				}
                // Cleared even when no target matched, which ends the highlight logic in OnGUI.
                selectedCuestionario = null;
			}
		}
			
	}


	private void OnGUI()
	{
		//inicializo los estilos para los elementos que no estan disponibles en las ventnas origen
		if (guiDisabledBox == null)
		{
			guiDisabledBox = new GUIStyle(GUI.skin.GetStyle("Box"));
			guiDisabledBox.normal.textColor = new Color(0.5f, 0.5f, 0.5f);
			guiDisabledLabel = new GUIStyle(GUI.skin.GetStyle("Label"));
			guiDisabledLabel.normal.textColor = new Color(0.5f, 0.5f, 0.5f);
		}
		
		GUI.skin = skin;
		//dibujo la ventana para la confirmacion del borrado, si esta arctica variable
		if (boolBorrandoCuestionario)
		{
			GUI.ModalWindow(10,cuadroVentanaBorrar, DrawConfirmarBorradoCuestionario, "¿Esta seguro de borrar el cuestionario?");
		}
		if (boolBorrandoModulo)
		{
			GUI.ModalWindow(11,cuadroVentanaBorrar, DrawConfirmarBorradoModulo, "¿Esta seguro de borrar el modulo?");
		}

        // Window ids must be unique: -1 is the tab strip, 0 and 1 the source lists, 2 to 8 the
        // destinations, and 10 and 11 the dialogs.
        rectPestanya = GUI.Window(-1, rectPestanya, DrawBotones, string.Empty, "VentanaBlanca");
        //dibujo dependiendo de la pestanya seleccionada, la lista correspondiente
        if (boolCuestionarios)
        {
            rectCuestionarios = GUI.Window(0, rectCuestionarios, DrawCuestionariosList, "Cuestionarios",
                "VentanaCuestionarios");
        }
        else
        {
            rectModulos = GUI.Window(1,rectModulos, DrawModulosList, "Modulos",
                "VentanaCuestionarios");
        }


		//Si se esta seleccionando un cuestionario comprovo si el mouse esta sobre algunas de las listas destinos para cambiar de color 
		//esa en concreto y darle el redimensionado que necesite
		if (selectedCuestionario != null)
		{
			if (rectPreSesion.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				GUI.backgroundColor=new Color(0.74f, 0.74f, 0.74f, 1f);

				rectPreSesion = GUI.Window(2, rectPreSesion, DrawPreSesionList, "Evaluacion PRE-Sesion",
					"VentanaPRESesion");
				GUI.backgroundColor = new Color(1f, 1f, 1f, 0.4f); 
			}
			else
			{
				rectPreSesion = GUI.Window(2, rectPreSesion, DrawPreSesionList, "Evaluacion PRE-Sesion",
					"VentanaPRESesion");
			}
			if (rectPostSesion.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				GUI.backgroundColor=new Color(0.74f, 0.74f, 0.74f, 1f);

				rectPostSesion = GUI.Window(3, rectPostSesion, DrawPostSesionList, "Evaluacion POST-Sesion",
					"VentanaPOSTSesion");
				GUI.backgroundColor = new Color(1f, 1f, 1f, 0.4f); 
			}
			else
			{
				rectPostSesion = GUI.Window(3, rectPostSesion, DrawPostSesionList, "Evaluacion POST-Sesion",
					"VentanaPOSTSesion");
			}
			if (rectPre.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				GUI.backgroundColor=new Color(0.74f, 0.74f, 0.74f, 1f);
				rectPre = GUI.Window(4, rectPre, DrawPreList, "Evaluacion PRE", "VentanaPRETratamiento");
				GUI.backgroundColor = new Color(1f, 1f, 1f, 0.4f); 
			}
			else
			{
				rectPre = GUI.Window(4, rectPre, DrawPreList, "Evaluacion PRE", "VentanaPRETratamiento");
			}
			if (rectPost.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				GUI.backgroundColor=new Color(0.74f, 0.74f, 0.74f, 1f);
				rectPost = GUI.Window(5, rectPost, DrawPostList, "Evaluacion POST", "VentanaPOSTTratamiento");
				GUI.backgroundColor = new Color(1f, 1f, 1f, 0.4f); 
			}
			else
			{
				rectPost = GUI.Window(5, rectPost, DrawPostList, "Evaluacion POST", "VentanaPOSTTratamiento");
			}
			if (rectSeguimiento.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				GUI.backgroundColor=new Color(0.74f, 0.74f, 0.74f, 1f);
				rectSeguimiento = GUI.Window(8, rectSeguimiento, DrawSeguimientoList, "Seguimientos", "VentanaSeguimiento");
				GUI.backgroundColor = new Color(1f, 1f, 1f, 0.4f); 
			}
			else
			{
				rectSeguimiento = GUI.Window(8, rectSeguimiento, DrawSeguimientoList, "Seguimientos",
					"VentanaSeguimiento");
			}
			// The module windows are drawn untinted here; the per-slot highlight for questionnaire
			// drops is done inside DrawModulosSesion.
			rectModulosSesion = GUI.Window(6, rectModulosSesion, DrawModulosSesion, "Tratamiento", "VentanaTratamiento");
			rectModulosSesion0 = GUI.Window(7, rectModulosSesion0, DrawModulosSesion0, "Modulo bienvenida", "VentanaModulo0");
		}
		//si se esta seleccionando un modulo calculo la ventana a resaltar
		else if (selectedModulo != null)
        {
			if (rectModulosSesion.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				GUI.backgroundColor=new Color(0.74f, 0.74f, 0.74f, 1f);
				rectModulosSesion = GUI.Window(6, rectModulosSesion, DrawModulosSesion, "Tratamiento", "VentanaTratamiento");
				GUI.backgroundColor = new Color(1f, 1f, 1f, 0.4f); 
			}
			else
			{
				rectModulosSesion = GUI.Window(6, rectModulosSesion, DrawModulosSesion, "Tratamiento", "VentanaTratamiento");
			}
			if (rectModulosSesion0.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				GUI.backgroundColor=new Color(0.74f, 0.74f, 0.74f, 1f);
				rectModulosSesion0 = GUI.Window(7, rectModulosSesion0, DrawModulosSesion0, "Modulo bienvenida", "VentanaModulo0");
				GUI.backgroundColor = new Color(1f, 1f, 1f, 0.4f); 
			}
			else
			{
				rectModulosSesion0 = GUI.Window(7, rectModulosSesion0, DrawModulosSesion0, "Modulo bienvenida", "VentanaModulo0");
			}

			rectPreSesion = GUI.Window(2, rectPreSesion, DrawPreSesionList, "Evaluacion PRE-Sesion", "VentanaPRESesion");
			rectPostSesion = GUI.Window(3, rectPostSesion, DrawPostSesionList, "Evaluacion POST-Sesion",
				"VentanaPOSTSesion");
			rectPre = GUI.Window(4, rectPre, DrawPreList, "Evaluacion PRE", "VentanaPRETratamiento");
			rectPost = GUI.Window(5, rectPost, DrawPostList, "Evaluacion POST", "VentanaPOSTTratamiento");
			rectSeguimiento = GUI.Window(8, rectSeguimiento, DrawSeguimientoList, "Seguimientos", "VentanaSeguimiento");
        }
        else
        {
			rectPreSesion = GUI.Window(2, rectPreSesion, DrawPreSesionList, "Evaluacion PRE-Sesion", "VentanaPRESesion");
			rectPostSesion = GUI.Window(3, rectPostSesion, DrawPostSesionList, "Evaluacion POST-Sesion",
				"VentanaPOSTSesion");
			rectPre = GUI.Window(4, rectPre, DrawPreList, "Evaluacion PRE", "VentanaPRETratamiento");
			rectPost = GUI.Window(5, rectPost, DrawPostList, "Evaluacion POST", "VentanaPOSTTratamiento");
			rectModulosSesion = GUI.Window(6, rectModulosSesion, DrawModulosSesion, "Tratamiento", "VentanaTratamiento");
			rectModulosSesion0 = GUI.Window(7, rectModulosSesion0, DrawModulosSesion0, "Modulo bienvenida", "VentanaModulo0");
			rectSeguimiento = GUI.Window(8, rectSeguimiento, DrawSeguimientoList, "Seguimientos", "VentanaSeguimiento");
		}
		
		//si se esta moviendo el raton se dibuja al rato con un boton en elemento en cuestion
		if (bMove)
		{
			GUI.Button(r_drageado,cadenaArrastrar,"BoxModulo");
		}
	}
    /// <summary>
    /// Two toggles work as tabs: each shows on while its tab is active, and only clicking the
    /// inactive one returns true and switches. Clicking the active tab returns false and changes
    /// nothing.
    /// </summary>
    void DrawBotones(int windowID)
    {
        if(GUI.Toggle(new Rect(0,0,Screen.width*.1f,Screen.height*.05f), boolCuestionarios, "Cuestionarios", "Pestanya"))
        {
            boolCuestionarios = true;
        }
        if(GUI.Toggle(new Rect(Screen.width*.1f,0,Screen.width*.1f,Screen.height*.05f), !boolCuestionarios, "Modulos", "Pestanya"))
        {
            boolCuestionarios = false;
        }
    }
	void DrawCuestionariosList(int windowID)
	{
		// Content height assumes about 36 px per row for the GUILayout buttons; the empty label
		// below adds a spacer row before the first button.
		scrollCuestionarios = GUI.BeginScrollView(new Rect(0, 25, screenSize.x * .2f, screenSize.y - screenSize.y * .025f - 45), scrollCuestionarios, new Rect(0, 25, screenSize.x * .2f - 25, cuestionariosList.Count * 36));

		GUILayout.Label(string.Empty);

		foreach (Cuestionario dat in cuestionariosList)
		{
            string aux;
            // Button captions are cut to 30 characters to fit the column.
            if(dat.longName.Length<30) aux=dat.longName;
			else aux=dat.longName.Substring(0,30);
			// GUILayout.RepeatButton returns true on every pass while held, so the selection is
			// refreshed continuously; any mouse button sets it, but only the left one starts the
			// visible drag.
			if (GUILayout.RepeatButton(aux, "BoxModulo"))
			{
                selectedCuestionario=dat;
				if (Event.current.button == 0)
				{
					bMove=true;
					cadenaArrastrar = dat.longName.Length<9 ? dat.longName : dat.longName.Substring(0,9);
				}

			}
		}
		GUI.EndScrollView();
		//Si se esta moviendo se informa con algun simbolo y se cambia el valor de la posicion mediante aplicaMove
		if (bMove)
		{
			aplicaMove();
		}
	}

	void DrawModulosList(int windowID)
	{
		scrollModulos = GUI.BeginScrollView(new Rect(0, 25, screenSize.x * .2f, screenSize.y - screenSize.y * .025f - 45), scrollModulos, new Rect(0, 25, screenSize.x * .2f - 25, modulosList.Count * 36));

		GUILayout.Label(string.Empty);

		foreach (Modulo dat in modulosList)
		{
            string aux;
            if(dat.longName.Length<30) aux=dat.longName;
			else aux=dat.longName.Substring(0,30);
			// Mirrors the questionnaire list, but sets selectedModulo, which OnGUI and Update
			// treat as a module drag.
			if (GUILayout.RepeatButton(aux, "BoxModulo"))
			{
				selectedModulo=dat;
				if (Event.current.button == 0)
				{
					bMove=true;
					cadenaArrastrar = dat.longName.Length<9 ? dat.longName : dat.longName.Substring(0,9);
				}
			}
		}
		GUI.EndScrollView();
		//Si se esta moviendo se informa con algun simbolo y se cambia el valor de la posicion mediante aplicaMove
		if (bMove)
		{
			aplicaMove();
		}
	}


	//Crea un dialogo para la confirmacion del borrado de un cuestionario
	void DrawConfirmarBorradoCuestionario (int windowID)
	{
		if (GUI.Button (cuadroBotonSi, "SI","BotonBorrar"))
		{
			// List.Remove deletes the first element equal to the stored item, so with duplicates
			// in a list the first equal entry is the one removed.
			listaCuestionarioActual.Remove(cuestionarioActual);
			// Clearing the flag stops OnGUI from drawing the dialog on the next pass.
			boolBorrandoCuestionario=false;
		}
		if (GUI.Button (cuadroBotonNo, "NO","BotonBorrar"))
		{
			boolBorrandoCuestionario=false;
		}
	}

	//Crea un dialogo para la confirmacion del borrado de un modulo
	void DrawConfirmarBorradoModulo (int windowID)
	{
		if (GUI.Button (cuadroBotonSi, "SI","BotonBorrar"))
		{
			// listaModuloActual is either sesionList or sesionList0, depending on which window's
			// delete button was pressed.
			listaModuloActual.Remove (moduloActual);
			boolBorrandoModulo=false;
		}
		if (GUI.Button (cuadroBotonNo, "NO","BotonBorrar"))
		{
			boolBorrandoModulo=false;
		}
	}
	
	//Crea la ventana mediante la cuales se mostraran los elementos del cuestionario de evaluacion seleccionados para realizar en la PRE-sesión
	void DrawPreSesionList(int windowID)
	{
		
		// Content height allows 40 px per row while rows advance by 35, leaving spare scroll room
		// at the bottom.
		scrollPreSesion = GUI.BeginScrollView(new Rect(0, 20, screenSize.x * .3f, screenSize.y * .25f - 30), scrollPreSesion, new Rect(0, 0, screenSize.x * .3f - 25, preSesionList.Count * 40));
		
		// ind is the running y offset of the row and act its index in the list.
		int ind = 10;
		int act = 0;
		foreach (Cuestionario dat in preSesionList)
		{
            string aux;
            if(dat.shortName.Length<9) aux=dat.shortName;
			else aux=dat.shortName.Substring(0,9);
			GUI.Box(new Rect(30, ind + 5, 345, 30), string.Empty, "BoxPrePostSesion");
			GUI.Label(new Rect(40, 10 + ind, 135, 20), aux);
			
			// Moving up removes the item and reinserts it one slot earlier: with [A,B,C] and up on
			// C, removal gives [A,B] and insertion at 1 gives [A,C,B]. The break is required
			// because changing a List during foreach throws on the next iteration.
			if (act > 0 && GUI.Button(new Rect(18, ind + 8, 12, 10), string.Empty, "BtUp"))
			{
				preSesionList.Remove(dat);
				preSesionList.Insert(act-1, dat);
				break;
			}
			if (act < preSesionList.Count-1 && GUI.Button(new Rect(18, ind + 18, 12, 10), string.Empty, "BtDown"))
			{
				preSesionList.Remove(dat);
				preSesionList.Insert(act+1, dat);
				break;
			}
			// The delete button only records the target and raises the flag; the removal waits for
			// the modal's "SI" button.
			if (GUI.Button(new Rect(rectPreSesion.width * 0.9f, ind + 12, 12, 13), string.Empty, "BtBorrar"))
			{
				listaCuestionarioActual=preSesionList;
                cuestionarioActual = dat;
				boolBorrandoCuestionario =true;
				break;
			}
			// With "Siempre" checked the value field is hidden, but strValor keeps its last text.
			if (dat.toggleSiempre)
			{
			}
			else
			{
				// The value text field accepts at most 3 characters.
				dat.strValor = GUI.TextField(new Rect(100, 10 + ind,30, 20), dat.strValor, 3);
			}
			dat.iTipo = GUI.SelectionGrid(new Rect(138, 10 + ind, 120, 20), dat.iTipo, cuestionTipo, 2,"toggle");
			dat.toggleSiempre = GUI.Toggle(new Rect(260, 10 + ind, 120, 20), dat.toggleSiempre, "Siempre");
			
			ind += 35;
			act ++;
		}
		GUI.EndScrollView();
	}
	//Crea la ventana mediante la cuales se mostraran los elementos del cuestionario de evaluacion seleccionados para realizar en la POST-sesión
	void DrawPostSesionList(int windowID)
	{
		scrollPostSesion = GUI.BeginScrollView(new Rect(0, 20, screenSize.x * .3f, screenSize.y * .25f - 30), scrollPostSesion, new Rect(0, 0, screenSize.x * .3f - 25, postSesionList.Count * 40));

		int ind = 10;
		int act = 0;
		foreach (Cuestionario dat in postSesionList)
		{
            string aux;
            if(dat.shortName.Length<9) aux=dat.shortName;
			else aux=dat.shortName.Substring(0,9);
			GUI.Box(new Rect(30, ind + 5, 345, 30), string.Empty, "BoxPrePostSesion");
			GUI.Label(new Rect(40, 10 + ind, 135, 20), aux);

			// Same row logic as DrawPreSesionList, with the arrow buttons placed at x=10.
			if (act > 0 && GUI.Button(new Rect(10, ind + 5, 12, 10), string.Empty,"BtUp"))
			{
				postSesionList.Remove(dat);
				postSesionList.Insert(act-1, dat);
				break;
			}
			if (act < postSesionList.Count-1 && GUI.Button(new Rect(10, ind + 15, 12, 10), string.Empty,"BtDown"))
			{
				postSesionList.Remove(dat);
				postSesionList.Insert(act+1, dat);
				break;
			}
			// Positioned from rectPreSesion's width, which equals this window's width as set in
			// Start.
			if (GUI.Button(new Rect(rectPreSesion.width * 0.9f, ind + 12, 12, 13), string.Empty,"BtBorrar"))
			{
				listaCuestionarioActual=postSesionList;
                cuestionarioActual = dat;
				boolBorrandoCuestionario =true;
				break;
			}
			if (dat.toggleSiempre)
			{
			}
			else
			{
				dat.strValor = GUI.TextField(new Rect(100, 10 + ind,30, 20), dat.strValor, 3);
			}
			dat.iTipo = GUI.SelectionGrid(new Rect(138, 10 + ind, 120, 20), dat.iTipo, cuestionTipo, 2,"toggle");
			dat.toggleSiempre = GUI.Toggle(new Rect(260, 10 + ind, 120, 20), dat.toggleSiempre, "Siempre");
			
			ind += 35;
			act ++;
		}
		
		GUI.EndScrollView();
	}
	//Crea la ventana mediante la cuales se mostraran los elementos del cuestionario de evaluacion seleccionados para realizar en la PRE
	void DrawPreList(int windowID)
	{
		// A narrow column showing only names with reorder and delete; content height allows 26 px
		// per row against a step of 25.
		scrollPre = GUI.BeginScrollView(new Rect(0, 20, screenSize.x * .1f, screenSize.y - 30), scrollPre, new Rect(0, 0, screenSize.x * .1f-20, preList.Count * 26));
		int ind = 10;
		int act = 0;
		foreach (Cuestionario dat in preList)
		{
            string aux;
            if(dat.shortName.Length<9) aux=dat.shortName;
			else aux=dat.shortName.Substring(0,9);
			// The box x offset is 20% of the window width, which places the name to the right of
			// the arrow buttons at x=8.
			GUI.Box(new Rect(rectPre.width * 0.2f, 5 + ind, 90, 22), aux, "BoxEvaluacionPrePost");
			if (act > 0 && GUI.Button(new Rect(8,ind + 5, 12, 10), string.Empty,"BtUp"))
			{
				preList.Remove(dat);
				preList.Insert(act-1, dat);
                break;
            }
			// The down button is hidden on the last row, so act+1 never exceeds the list's range.
			if (act < preList.Count-1 && GUI.Button(new Rect(8,ind + 15, 12, 10), string.Empty,"BtDown"))
			{
				preList.Remove(dat);
				preList.Insert(act+1, dat);
                break;
            }
			if (GUI.Button(new Rect(rectPre.width * 0.8f, ind + 10, 12, 13), string.Empty, "BtBorrar"))
			{
				listaCuestionarioActual=preList;
                cuestionarioActual = dat;
				boolBorrandoCuestionario =true;
				break;
			}
			ind += 25;
			act ++;
		}
		GUI.EndScrollView();
		
	}
	//Crea la ventana mediante la cuales se mostraran los elementos del cuestionario de evaluacion seleccionados para realizar en la Pos
	void DrawPostList(int windowID)
	{
		scrollPost = GUI.BeginScrollView(new Rect(0, 20, screenSize.x * .1f, screenSize.y - 30), scrollPost, new Rect(0, 0, screenSize.x * .1f - 20, postList.Count * 26));
		int ind = 10;
		int act = 0;
		foreach (Cuestionario dat in postList)
		{
            string aux;
            if(dat.shortName.Length<9) aux=dat.shortName;
			else aux=dat.shortName.Substring(0,9);
			// Uses rectPre's width for the x offset; pre and post columns are both 10% of the
			// screen wide, so the boxes line up.
			GUI.Box(new Rect(rectPre.width * 0.2f, 5 + ind, 90, 22), aux, "BoxEvaluacionPrePost");
			if (act > 0 && GUI.Button(new Rect(8,ind + 5, 12, 10), string.Empty,"BtUp"))
			{
				postList.Remove(dat);
				postList.Insert(act-1, dat);
                break;
            }
			if (act < postList.Count-1 && GUI.Button(new Rect(8,ind + 15, 12, 10), string.Empty,"BtDown"))
			{
				postList.Remove(dat);
				postList.Insert(act+1, dat);
                break;
            }
			if (GUI.Button(new Rect(rectPost.width * 0.8f, ind + 10, 12, 13), string.Empty, "BtBorrar"))
			{
				listaCuestionarioActual=postList;
                cuestionarioActual = dat;
				boolBorrandoCuestionario =true;
                break;
            }
			ind += 25;
			act ++;
		}
		GUI.EndScrollView();
	}


	//Crea la ventana mediante la cuales se mostraran los elementos del cuestionario de evaluacion seleccionados para realizar en el seguimiento
	void DrawSeguimientoList(int windowID)
	{
		// Content height allows 36 px per row, just over the row step of 35.
		scrollSeguimiento = GUI.BeginScrollView(new Rect(0, 20, screenSize.x * .2f, screenSize.y - 30),scrollSeguimiento, new Rect(0, 0, screenSize.x * .2f-20, seguimientoList.Count * 36));
		int ind = 10;
		int act = 0;
		foreach (Cuestionario dat in seguimientoList)
		{
            string aux;
            // Names are cut to 6 characters here, shorter than in the other lists, to leave room
            // for the value and type controls.
            if(dat.shortName.Length<6) aux=dat.shortName;
			else aux=dat.shortName.Substring(0,6);
			GUI.Box(new Rect(20+5, ind + 5, rectSeguimiento.width-40, 30), string.Empty, "BoxSeguimiento");
			GUI.Label(new Rect(20+9, 10 + ind, 45, 20), aux);
            //para la subida y la bajada en la lista
			if (act > 0 && GUI.Button(new Rect(12, ind + 5, 12, 10), string.Empty, "BtUp"))
			{
				seguimientoList.Remove(dat);
				seguimientoList.Insert(act-1, dat);
                break;
            }
			if (act < seguimientoList.Count-1 && GUI.Button(new Rect(12, ind + 20, 12, 10), string.Empty, "BtDown"))
			{
				seguimientoList.Remove(dat);
				seguimientoList.Insert(act+1, dat);
                break;
            }
			if (GUI.Button(new Rect(rectSeguimiento.width-30,ind + 12, 12, 13), string.Empty, "BtBorrar"))
			{
				listaCuestionarioActual=seguimientoList;
                cuestionarioActual = dat;
				boolBorrandoCuestionario =true;
                break;
            }
			// Unlike the session lists, follow-up rows always show the value field and have no
			// "Siempre" option.
			dat.strValor= GUI.TextField(new Rect(75,10 + ind,30, 20), dat.strValor, 3);
			dat.iTipo = GUI.SelectionGrid(new Rect(110, 10 + ind, 120, 20), dat.iTipo, cuestionTipo, 2, "toggle");
			ind += 35;
			act ++;
		}
		GUI.EndScrollView();
	}
	
	//Crea la ventana mediante la cuales se mostraran los elementos del cuestionario de evaluacion seleccionados para realizar en la pais de tratamiento
	void DrawModulosSesion(int windowID)
	{
		//crea el scroll con un tamanyo
		scrollModulosSesion = GUI.BeginScrollView(new Rect(10, 20, screenSize.x * .3f-20, screenSize.y * .5f - 25), scrollModulosSesion, new Rect(0, 0, sesionList.Count * 125, screenSize.y * .5f- 45));

		// act is the module's x offset, stepping 125 px per module to match Update's column math;
		// num is its index.
		int act = 0;
		int num = 0;
		int tam=60;
		int tamIncDcha=10;
		int desIncIzq=17;
		int radius=30;
		// The vertical split between the pre slot, module box and post slot; at 1080 high,
		// (540-30-60-20-34)/2+7 = 205, so the pre slot spans y 17 to 222 and the module box starts
		// at y 232.
		int tamIndModulo = (int) ((screenSize.y*.5f-radius-tam-2*tamIncDcha-2*desIncIzq)/2+7);
		// Becomes true after the first enabled module, so the left arrow appears only once an
		// earlier enabled module has been drawn; the first enabled module cannot move left.
		bool encontrado = false;
		foreach (Modulo dat in sesionList)
		{
			string aux;
			if(dat.shortName.Length<9) 
				aux=dat.shortName;
			else 
				aux=dat.shortName.Substring(0,9);
			if (dat.IsEnabled())
			{
				GUI.Box(new Rect(20 + act, desIncIzq+tamIndModulo+tamIncDcha, 100, 45), aux, "BoxTratamiento");
			}
			else
			{
				// Disabled modules show their full shortName in grey and get no reorder, delete or
				// drop controls.
				GUI.Box(new Rect(20 + act, desIncIzq+tamIndModulo+tamIncDcha, 100, tam), dat.shortName, guiDisabledBox);
			}
			if (dat.IsEnabled())
			{
				if (encontrado && GUI.Button(new Rect(25 + act, 170, 10, 11), string.Empty, "BtIzqda"))
				{
					sesionList.Remove(dat);
					sesionList.Insert(num-1, dat);
					break;
				}
				// The right arrow is hidden for the last module, so num+1 stays in range.
				if (num < sesionList.Count-1 && GUI.Button(new Rect(20 + act + 80, 170, 10, 11), string.Empty,"BtDcha"))
				{
					sesionList.Remove(dat);
					sesionList.Insert(num+1, dat);
					break;
				}
				if (GUI.Button(new Rect(20 + act + 80, desIncIzq+tamIndModulo+tamIncDcha, 12, 13), string.Empty, "BtBorrar"))
				{
					listaModuloActual=sesionList;
					moduloActual=dat;
					boolBorrandoModulo =true;
					break;
				}
			}

			//PrePost
			if (dat.IsEnabled())
			{
				// The pre slot sits above the module box in the same 125 px column.
				Rect rPre=new Rect(30 + act, desIncIzq, 80, tamIndModulo);
				// rPre is in scroll-view coordinates. rPreScreen maps it to the screen by adding the
				// window origin and the 20px scroll-view y offset. Horizontal scroll is not added,
				// so the highlight matches only while unscrolled.
				Rect rPreScreen = new Rect(rectModulosSesion.x + rPre.x, rectModulosSesion.y + rPre.y + 20, rPre.width, rPre.height);
				if (selectedCuestionario != null)
				{
					if (rPreScreen.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
					{
						Color c= GUI.backgroundColor;
						GUI.backgroundColor = new Color(1f, 1f, 1f, 0.4f); 
						GUI.Box(rPre, string.Empty, "BoxPrePostModulo");
						GUI.backgroundColor = c;
					}
					else
					{
						GUI.Box(rPre, string.Empty, "BoxPrePostModulo");
					}
				}
				else
				{
					GUI.Box(rPre, string.Empty, "BoxPrePostModulo");
				}
				GUI.Label(new Rect(38 + act,desIncIzq, 80, tamIndModulo), "Pre-Modulo");
			}
			else
			{
				GUI.Box(new Rect(30 + act, desIncIzq, 80, tamIndModulo), string.Empty, guiDisabledBox);
				GUI.Label(new Rect(34 + act, desIncIzq, 80, tamIndModulo), "Pre-Modulo", guiDisabledLabel);
			}
			// Each module's scroll position is stored on the Modulo itself, so every column keeps
			// its own scroll state across passes.
			dat.scrollPre = GUI.BeginScrollView(new Rect(30 + act, desIncIzq+10+4, 85, tamIndModulo-20), dat.scrollPre, new Rect(0, 0, 60, dat.preList.Count * 19));
			int j = 15;
			foreach (Cuestionario d in dat.preList)
			{
				string b;
				if(d.shortName.Length<6) 
					b=d.shortName;
				else 
					b=d.shortName.Substring(0,6);
				if (dat.IsEnabled())
				{
					GUI.Label(new Rect(8, j, 45, 20), b);
				}
				else
				{
					GUI.Label(new Rect(0, j, 45, 20), b, guiDisabledLabel);
				}
				// break only leaves this inner loop, so the remaining modules are still drawn this
				// pass.
				if (dat.IsEnabled() && GUI.Button(new Rect(55, j, 12, 13), string.Empty, "BtBorrar"))
				{
					listaCuestionarioActual=dat.preList;
					cuestionarioActual=d;
					boolBorrandoCuestionario =true;
					break;
				}
				j += 15;
			}
			GUI.EndScrollView();
			if (dat.IsEnabled())
			{
				// At 1080 high the enabled post slot starts at 17+205+60+20-10 = 292.
				Rect rPost = new Rect(30 + act,desIncIzq+tamIndModulo+tam+2*tamIncDcha-10, 80, tamIndModulo);
				Rect rPostScreen = new Rect(rectModulosSesion.x + rPost.x, rectModulosSesion.y + rPost.y+20, rPost.width, rPost.height);
				if (selectedCuestionario != null)
				{
					if (rPostScreen.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
					{
						Color c = GUI.backgroundColor;
						GUI.backgroundColor = new Color(1f, 1f, 1f, 0.4f);
						GUI.Box(rPost, string.Empty, "BoxPrePostModulo");
						GUI.backgroundColor = c;
					}
					else
					{
						GUI.Box(rPost, string.Empty, "BoxPrePostModulo");
					}
				}
				else
				{
					GUI.Box(rPost, string.Empty, "BoxPrePostModulo");
				}
				GUI.Label(new Rect(38 + act, desIncIzq+tamIndModulo+tam+2*tamIncDcha-10, 80, tamIndModulo), "Post-Modulo");
			}
			else
			{
				GUI.Box(new Rect(30 + act, desIncIzq+tamIndModulo+tam+2*tamIncDcha, 80,tamIndModulo), string.Empty, guiDisabledBox);
				GUI.Label(new Rect(32 + act, desIncIzq+tamIndModulo+tam+2*tamIncDcha, 80, tamIndModulo), "Post-Modulo", guiDisabledLabel);
			}
			// The post area starts below the module box at desIncIzq+tamIndModulo+tam+2*tamIncDcha. When
			// enabled, its frame is drawn 10px higher than the scroll view inside it.
			dat.scrollPost = GUI.BeginScrollView(new Rect(30 + act,desIncIzq+tamIndModulo+tam+2*tamIncDcha+14, 85, tamIndModulo-30), dat.scrollPost, new Rect(0, 0, 60, dat.postList.Count * 19));
			// Post rows start at y=0 while pre rows start at y=15, because the post scroll view
			// already sits below the slot label.
			j = 0;
			foreach (Cuestionario d in dat.postList)
			{
				string b;
				if(d.shortName.Length<6) 
					b=d.shortName;
				else 
					b=d.shortName.Substring(0,6);
				if (dat.IsEnabled())
				{
					GUI.Label(new Rect(8, j, 45, 20), b);
				}
				else
				{
					GUI.Label(new Rect(0, j, 45, 20), b, guiDisabledLabel);
				}
				if (dat.IsEnabled() && GUI.Button(new Rect(55, j, 12, 13), string.Empty, "BtBorrar"))
				{
					listaCuestionarioActual=dat.postList;
					cuestionarioActual=d;
					boolBorrandoCuestionario =true;
					break;
				}
				j += 15;
			}
			GUI.EndScrollView();

			// Set after all the controls are drawn so that the current module does not grant
			// itself a left arrow.
			if (dat.IsEnabled())
			{
				encontrado = true;
			}
			act += 125;
			num ++;
		}
		GUI.EndScrollView();
	}

	//Crea la ventana mediante la cuales se mostraran los modulos de bienvenida seleccionados
	void DrawModulosSesion0(int windowID)
	{
		// A lighter version of DrawModulosSesion: module boxes with reorder and delete only, and
		// no questionnaire slots.
		scrollModulosSesion0 = GUI.BeginScrollView(new Rect(10, 20, screenSize.x * .1f-20, screenSize.y * .5f - 25), scrollModulosSesion0, new Rect(0, 0, sesionList0.Count * 125, screenSize.y * .5f- 45));
		// Starting act at -10 shifts every column left; the first enabled box lands at x=15-10=5
		// and a disabled one at x=20-10=10.
		int act = -10;
		int num = 0;
		int tam=60;
		int tamIncDcha=5;
		int desIncIzq=10;
		int radius=30;
		// At 1080 high, (540-30-60-10-20)/2 = 210, so the module boxes sit at y=10+210+5=225.
		int tamIndModulo = (int) ((screenSize.y*.5f-radius-tam-2*tamIncDcha-2*desIncIzq)/2);
		bool encontrado = false;
		foreach (Modulo dat in sesionList0)
		{
			string aux;
			if(dat.shortName.Length<9) 
				aux=dat.shortName;
			else 
				aux=dat.shortName.Substring(0,9);
			if (dat.IsEnabled())
			{
				GUI.Box(new Rect(15 + act, desIncIzq+tamIndModulo+tamIncDcha, 100, 45), aux, "BoxTratamiento");
			}
			else
			{
				GUI.Box(new Rect(20 + act, desIncIzq+tamIndModulo+tamIncDcha, 100, tam), dat.shortName, guiDisabledBox);
			}
			if (dat.IsEnabled())
			{
				if (encontrado && GUI.Button(new Rect(25 + act, 165, 10, 11), string.Empty, "BtIzqda"))
				{
					sesionList0.Remove(dat);
					sesionList0.Insert(num-1, dat);
					break;
				}
				if (num < sesionList0.Count-1 && GUI.Button(new Rect(20 + act + 80, 165, 10, 11), string.Empty,"BtDcha"))
				{
					sesionList0.Remove(dat);
					sesionList0.Insert(num+1, dat);
					break;
				}
				if (GUI.Button(new Rect(20 + act + 80, desIncIzq+tamIndModulo+tamIncDcha, 12, 13), string.Empty, "BtBorrar"))
				{
					listaModuloActual=sesionList0;
					moduloActual=dat;
					boolBorrandoModulo =true;
					break;
				}
			}
			if (dat.IsEnabled())
			{
				encontrado = true;
			}
			act += 125;
			num ++;
		}
		GUI.EndScrollView();
	}

    public void AddEstado(string mod)
    {
        estadomodulo.Add(mod);
    }


    /// <summary>
    /// Indexes directly, so an index outside 0 to Count-1 throws ArgumentOutOfRangeException.
    /// </summary>
    public string GetEstado(int mod)
    {
        return estadomodulo[mod];
    }
    /// <summary>
    /// Appended without sorting or duplicate check, after the sorted entries from Start.
    /// </summary>
    public void AddModule(Modulo mod)
    {
        modulosList.Add(mod);
    }
    public void AddCuestion(Cuestionario cues)
    {
       cuestionariosList.Add(cues);
    }

    /// <summary>
    /// Linear search returning the first questionnaire with this id, or null if none matches.
    /// </summary>
    public Cuestionario GetCuestionario(int id)
    {
		foreach (Cuestionario cuestion in cuestionariosList)
		{
			if (cuestion.iID == id)
			{
				return cuestion;
			}
		}
		return null;
    }
	
	public Cuestionario GetCuestionario(string strid)
	{
		int id=0;
		try
		{
			// Non-numeric or out-of-range text throws and yields null, while a null string
			// converts to 0 and looks up id 0.
			id=Convert.ToInt32(strid);
		}
		catch
		{
			return null;
		}
		foreach (Cuestionario cuestion in cuestionariosList)
		{
			if (cuestion.iID == id)
			{
				return cuestion;
			}
		}
		return null;
	}
			
	public Modulo GetModulo(string strid)
	{
		int id=0;
		try
		{
			// Same parsing rules as GetCuestionario(string): bad text returns null, and null
			// converts to 0.
			id=Convert.ToInt32(strid);
		}
		catch
		{
			return null;
		}
		foreach (Modulo mod in modulosList)
		{
			if (mod.iID == id)
			{
				return mod;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Metodo para arrstrar un elementos dentro de la pantalla
	/// </summary>
	private void aplicaMove()
	{
		// Converts the mouse position to top-left GUI coordinates and moves the drag label there,
		// keeping the 150x20 size set in Start.
		origen_x = (int)Input.mousePosition.x;
		origen_y = (int)(Screen.height-Input.mousePosition.y);
		r_drageado = new Rect(origen_x,origen_y, r_drageado.width,r_drageado.height);
		// Ends the visible drag on left-button release; Update clears the selection in the same
		// frame.
		if (Input.GetMouseButtonUp(0))
		{
			bMove = false;
		}
	}


}

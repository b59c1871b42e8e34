using System;

/// <summary>
/// A questionnaire as held in the catalogue and in every plan list: catalogue id and names, its
/// type (iTipo 0 Dia / T, 1 Sesion / S), its value and the Siempre flag.
/// </summary>
public class Cuestionario : IComparable {

    public string shortName;
    public string longName;

    public int iID;
    public int iTipo;
    public string strValor;
    public bool toggleSiempre;

    public Cuestionario(int id, string lName, string sName, bool toggleSiempre) {
        iID = id;
        shortName = sName;
        longName = lName;
        strValor = string.Empty;

        this.toggleSiempre = toggleSiempre;
    }

    /// <summary>
    /// Orders questionnaires by longName, as Modulo orders modules.
    /// </summary>
    public int CompareTo(object obj) {
        if (obj == null) {
            return 1;
        }

        Cuestionario otherCuestionario = obj as Cuestionario;

        return longName.CompareTo(otherCuestionario.longName);
    }
}

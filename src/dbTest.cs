using UnityEngine;
using Mono.Data.Sqlite; //libreria utilizada para la manipulacion de Bases de Datos tipo SQLITE
using System.Data; //libreria utilizada para la manipulacion de Datos
using System.IO; // libreria utilizada para manejar los datos escritos o "Written Data"

public class dbTest : MonoBehaviour
{

    private string word1;
    private string word2;
    private string word3;
    private string word4;
    private string pregunta;
    private string category;
    private string testword1;
    private string testword2;
    private string testword3;
    private string testword4;
    private string categoryid;
    private string clueid;
    private int pantalla;
    public string language;
    void Awake()
    { //set the slecected language sufix getting the value from PlayerPrefs and pass it to the querys selection funcion
        language = PlayerPrefs.GetString("language");
        LanguageSelection(language);
    }
    // Use this for initialization
    void Start()
    {
        pantalla = PlayerPrefs.GetInt("pantalla");
        string conn = "URI=file:" + Application.dataPath + "/" + "bbdd.db"; //path to database

        IDbConnection dbcon = new SqliteConnection(conn);
        dbcon.Open();

        IDbCommand dbcmd = dbcon.CreateCommand();


        //Sentencia--> integra todos los datos de las palabras y la colige por ID
        //No hace falta entrar la condicional del idioma pues esto se hace en el script que conlleva esta penultima instruccion que pide la variacion de palabras traidas de la bbdd
        string sqlQuery = "SELECT ID_LEVEL," + testword1 + testword2 + testword3 + testword4 + categoryid + clueid + " FROM LEVELS WHERE ID_LEVEL=@id";
        dbcmd.CommandText = sqlQuery;
        IDbDataParameter idParam = dbcmd.CreateParameter();
        idParam.ParameterName = "@id";
        idParam.Value = pantalla;
        dbcmd.Parameters.Add(idParam);
        IDataReader reader = dbcmd.ExecuteReader();

        //Here we read from the DB the words and save then in text var
        while (reader.Read())
        {
            int id = reader.GetInt32(0);
            word1 = reader.GetString(1);
            word2 = reader.GetString(2);
            word3 = reader.GetString(3);
            word4 = reader.GetString(4);
            category = reader.GetString(5);
            pregunta = reader.GetString(6);

            Debug.Log("value= " + id + "  word1 =" + word1 + "word2 =" + word2 + "word3 =" + word3 + "word4 =" + word4);
        }
        GameObject target = GameObject.Find("GameController"); //referenciamos al gamecontroller para encontrar el script
        TriviaGame form = target.GetComponent<TriviaGame>(); // referenciamos al script quepertenece al gamecontroller

        form.updateText(word1, word2, word3, word4, category, pregunta);

        //devolviendo y limpiando todos los elementos de la Base de Datos
        reader.Close();
        reader = null;
        dbcmd.Dispose();
        dbcmd = null;
        dbcon.Close();
        dbcon = null;

    }
    private void LanguageSelection(string sufix)
    {
        testword1 = "WORD1" + sufix + ",";
        testword2 = "WORD2" + sufix + ",";
        testword3 = "WORD3" + sufix + ",";
        testword4 = "WORD4" + sufix + ",";
        categoryid = "CATEGORY" + sufix + ",";
        clueid = "CLUE" + sufix;
    }
}

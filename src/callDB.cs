using UnityEngine;
using Mono.Data.Sqlite; //libreria utilizada para la manipulacion de Bases de Datos tipo SQLITE
using System.Data; //libreria utilizada para la manipulacion de Datos
using System.IO; // libreria utilizada para manejar los datos escritos o "Written Data"

/*
 * Script de llamada a la BD de PiksVips
 * 
 */ 
public class callDB : MonoBehaviour
{
    private string word1;
    private string word2;
    private string word3;
    private string word4;
    private string category;
    private string pregunta;

    private string testword1;
    private string testword2;
    private string testword3;
    private string testword4;
    private string categoryid;
    private string clueid;
    private int pantalla;
    public string language;
    private string conn;
    private float timerLoop;


    void Awake()
    { //set the slecected language sufix getting the value from PlayerPrefs and pass it to the querys selection funcion
        language = PlayerPrefs.GetString("language");
        LanguageSelection(language);
    }
    void Start() {
       
    }

    public void LoadNewLevel()
    {
        string filepath = Application.persistentDataPath + "/" + "1bbdd2piksv11.db";
        if (!File.Exists(filepath))
        {
            WWW loadDB = new WWW("jar:file://" + Application.dataPath + "!/assets/" + "1bbdd2piksv11.db");
            // a while loop to ensure that data was loaded before trying to write
            float startLoop = Time.realtimeSinceStartup; // deltaTime no avanza dentro del bucle
            while (!loadDB.isDone)
            {
                timerLoop=Time.realtimeSinceStartup - startLoop;
                if(timerLoop>10)
                {
                    break;
                }
            }
            // sin la BD completa no se escribe nada: la próxima vez se vuelve a copiar
            if (!loadDB.isDone || !string.IsNullOrEmpty(loadDB.error))
            {
                Debug.LogError("No se pudo copiar la BD: " + loadDB.error);
                return;
            }
            File.WriteAllBytes(filepath, loadDB.bytes);

        }
        // then connect to the database
        conn = "URI=file:" + filepath;

        switch (PlayerPrefs.GetInt("languageID"))
        {
            case 0:
                pantalla = PlayerPrefs.GetInt("pantalla_EN", 1);
                
                if (pantalla >= Constants.maxIdLevel_EN)
                {
                    pantalla = 1;
                    PlayerPrefs.SetInt("pantalla_EN", 1);

                }

                break;
            case 1:
                pantalla = PlayerPrefs.GetInt("pantalla", 1);
                if (pantalla >= Constants.maxIdLevel_ES)
                {
                    pantalla = 1;
                    PlayerPrefs.SetInt("pantalla", 1);

                }
                break;
            case 2:
                pantalla = PlayerPrefs.GetInt("pantalla_FR", 1);
                if (pantalla >= Constants.maxIdLevel_FR)
                {
                    pantalla = 1;
                    PlayerPrefs.SetInt("pantalla_FR", 1);

                }
                break;
            case 3:
                pantalla = PlayerPrefs.GetInt("pantalla_DE", 1);
                if (pantalla >= Constants.maxIdLevel_DE)
                {
                    pantalla = 1;
                    PlayerPrefs.SetInt("pantalla_DE", 1);

                }
                break;
            case 4:
                pantalla = PlayerPrefs.GetInt("pantalla_PT", 1);
                if (pantalla >= Constants.maxIdLevel_PT)
                {
                    pantalla = 1;
                    PlayerPrefs.SetInt("pantalla_PT", 1);

                }
                break;
            case 5:
                pantalla = PlayerPrefs.GetInt("pantalla_RU", 1);
                if (pantalla >= Constants.maxIdLevel_RU)
                {
                    pantalla = 1;
                    PlayerPrefs.SetInt("pantalla_RU", 1);

                }
                break;
            default:
                break;



        }
        IDbConnection dbcon = new SqliteConnection(conn); //esto creara una coneccion tipo SqliteConnection a la coneccion URI establecida arriba
        dbcon.Open(); //abre la BD
        IDbCommand dbcmd = dbcon.CreateCommand(); // dbcmd sera definido como la prueba de ejecucion de comandos dentro de la BD
      
        string sqlQuery ="SELECT ID_WORD," +testword1+testword2+testword3 + testword4 + categoryid + " FROM DICTIONARY WHERE ID_WORD=@id";    // esto es el comando de consuta SLQ
        dbcmd.CommandText = sqlQuery;  // esto asigna la consulta al comando
        IDbDataParameter idParam = dbcmd.CreateParameter();
        idParam.ParameterName = "@id";
        idParam.Value = pantalla;
        dbcmd.Parameters.Add(idParam);

        //usando el constructor de consulta hacemos un lector que se definira por consulta hecha, dicho lector tendra el nombre de "reader"
        IDataReader reader = dbcmd.ExecuteReader();

        //* loop para guardar la consulta de la DB dentro de una variable "String"
        while (reader.Read())
        {
            word1 = reader.GetString(1); //se utiliza de referencia (0,1,2,3) el Row de la tabla existente en la BD
            word2 = reader.GetString(2);
            word3 = reader.GetString(3);
            word4 = reader.GetString(4);
            category = reader.GetString(5);


            Debug.Log(word1+word2+ word3+ word4);
        }
        GameObject target = GameObject.Find("GameController"); //referenciamos al gamecontroller para encontrar el script
        fourPicsGame form = target.GetComponent<fourPicsGame>(); // referenciamos al script quepertenece al gamecontroller

        Debug.Log("los parametros que estoy pasando son"+ word2);
        Debug.Log("los parametros que estoy pasando son" + word3);
        Debug.Log("los parametros que estoy pasando son" + word4);
        Debug.Log("los parametros que estoy pasando son" + category);
        Debug.Log("los parametros que estoy pasando son" + word1);
        Debug.Log("los parametros que estoy pasando son" + pantalla);
        form.numPartida = pantalla; // el nivel que se abre, ya vuelto a 1 si pasó del máximo
        form.updateLevel(word2, word3, word4, category, word1);
        
        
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
        testword1 = "WORD" + PlayerPrefs.GetString("language") + ",";
        testword2 = "ID_IMAGE1" + PlayerPrefs.GetString("language") + " ,";
        testword3 = "ID_IMAGE2" + PlayerPrefs.GetString("language") + ",";
        testword4 = "ID_IMAGE2" + PlayerPrefs.GetString("language") + ",";
        categoryid = "ID_IMAGE2" + PlayerPrefs.GetString("language");
        Debug.Log(testword1 + testword2 + testword3 + testword4);


    }
}

/*
 * Runs a word puzzle where letter tiles are moved into answer slots that match the letters of a
 * hidden word. Start reads the stage counter for the active language and sends a screen hit. It
 * then either asks the callDB component on the GameController object for a new level or, when the
 * saveIsPaused key is 1, rebuilds the saved level through updateLevel and the LoadGame coroutine.
 * WordInteract (manual moves) and HelpFPics (locked hints) both update the slot-indexed arrays
 * posible, maxLetra, colocados and helped, then call CheckWin and SaveGame. A win advances the
 * progress counters, awards coins, clears the save and stops further saving. GAManager wraps the
 * analytics client and sends nothing while Constants.debugMode is true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
#pragma warning disable 618

// ReSharper disable once CheckNamespace
public class fourPicsGame : MonoBehaviour
{
    public Image imagen1;

    public Image imagen2;
    /// <summary>
    /// Number of answer slots; it equals the hidden word's length.
    /// </summary>
    public int wordLength;
    /// <summary>
    /// Pool of letters that decoy tiles are drawn from, taken from GetLanguageString.
    /// </summary>
    private string st;
    public GameObject panelWord;
    public GameObject rowAnswer;
    public GameObject row2Answer;

    public GameObject prefabWord;
    public GameObject prefabLetra;

    /// <summary>
    /// One slot object per letter of the word, in word order; tiles are moved onto these.
    /// </summary>
    public GameObject[] wordPosition;

    /// <summary>
    /// One tile object per entry of caracteres, in the same order.
    /// </summary>
    public GameObject[] letrasPosition;

    /// <summary>
    /// The tile sitting in each slot, or null when the slot is empty.
    /// </summary>
    public GameObject[] colocados;
    /// <summary>
    /// Set to 1 for slots filled by a hint, which HelpFPics will not pick again.
    /// </summary>
    public int[] helped;
    /// <summary>
    /// Occupancy per slot: 1 when filled, 0 when free. WordInteract drops a tile into the first 0.
    /// </summary>
    public int[] maxLetra;
    /// <summary>
    /// Slot that the next manually placed tile goes into.
    /// </summary>
    private int currentLetra;
    /// <summary>
    /// Letter currently shown in each slot. CheckWin compares it index by index with trueWord.
    /// </summary>
    public string[] posible;
    /// <summary>
    /// Letters for all tiles: the answer letters followed by any decoys, shuffled unless they were
    /// restored from a save.
    /// </summary>
    public string[] caracteres;
    /// <summary>
    /// The hidden word split into one-letter strings.
    /// </summary>
    public string[] trueWord;
    /// <summary>
    /// False once every slot is full, which blocks further manual placement.
    /// </summary>
    bool canplace;
    /// <summary>
    /// Set on a win. From then on, placed tiles can no longer be taken back.
    /// </summary>
    bool finish;
    /// <summary>
    /// Hints given for the current word; HelpFPics stops once it reaches the word's length.
    /// </summary>
    int helpTimes=0;
    // Use this for initialization
    public GameObject popUP;
    bool pause;
    public Text coinText;
    /// <summary>
    /// Its "animar" flag is turned on when all slots are full and off when a tile is removed or the
    /// word is solved.
    /// </summary>
    public Animator lombrizAnimator;
    /// <summary>
    /// Set after a win so that SaveGame stops writing slot data and the full-slots check is
    /// skipped.
    /// </summary>
    public bool dontSave = false;


    public AudioSource  audioclick;

    private int countPosible;
    /// <summary>
    /// Stage number for the active language, read with a default of 1.
    /// </summary>
    public int numPartida;
    public string nameObject;
    /// <summary>
    /// While false, the next hint is forced onto slot 0. A resumed game sets it to true so this
    /// does not happen.
    /// </summary>
    private bool helpFirstTime;

    void Start()
    {


        canplace = true;
        coinText.text = PlayerPrefs.GetInt("coins").ToString();

        // Each languageID value has its own stage counter key and screen name. Unknown IDs fall
        // back to the English key and never schedule the first hint.
        switch (PlayerPrefs.GetInt("languageID"))
        {
            case 0:
                numPartida = PlayerPrefs.GetInt("pantalla_EN", 1);
                nameObject = "Puzzle Play_EN " + numPartida.ToString();
                // The automatic first hint is only scheduled for a fresh level below
                // Constants.initialHelpStage. This check reads the key without the default of 1,
                // so an unset key counts as 0 here.
                if(PlayerPrefs.GetInt("pantalla_EN") < Constants.initialHelpStage && PlayerPrefs.GetInt("saveIsPaused") == 0)
                {
                    //Colocar primer help
                    StartCoroutine(FirstHelp());
                }
                break;
            case 1:
                numPartida = PlayerPrefs.GetInt("pantalla", 1);
                nameObject = "Puzzle Play " + numPartida.ToString();
                if (PlayerPrefs.GetInt("pantalla") < Constants.initialHelpStage && PlayerPrefs.GetInt("saveIsPaused") == 0)
                {
                    StartCoroutine(FirstHelp());
                }
                break;
            case 2:
                numPartida = PlayerPrefs.GetInt("pantalla_FR", 1);
                nameObject = "Puzzle Play_FR " + numPartida.ToString();
                if (PlayerPrefs.GetInt("pantalla_FR") < Constants.initialHelpStage && PlayerPrefs.GetInt("saveIsPaused") == 0)
                {
                    StartCoroutine(FirstHelp());
                }
                break;
            case 3:
                numPartida = PlayerPrefs.GetInt("pantalla_DE", 1);
                nameObject = "Puzzle Play_DE " + numPartida.ToString();
                if (PlayerPrefs.GetInt("pantalla_DE") < Constants.initialHelpStage && PlayerPrefs.GetInt("saveIsPaused") == 0)
                {
                    StartCoroutine(FirstHelp());
                }
                break;
            case 4:
                numPartida = PlayerPrefs.GetInt("pantalla_PT", 1);
                nameObject = "Puzzle Play_PT " + numPartida.ToString();
                if (PlayerPrefs.GetInt("pantalla_PT") < Constants.initialHelpStage && PlayerPrefs.GetInt("saveIsPaused") == 0)
                {
                    StartCoroutine(FirstHelp());
                }
                break;
            case 5:
                numPartida = PlayerPrefs.GetInt("pantalla_RU", 1);
                nameObject = "Puzzle Play_RU " + numPartida.ToString();
                if (PlayerPrefs.GetInt("pantalla_RU") < Constants.initialHelpStage && PlayerPrefs.GetInt("saveIsPaused") == 0)
                {
                    StartCoroutine(FirstHelp());
                }
                break;
            default:
                numPartida = PlayerPrefs.GetInt("pantalla_EN", 1);
                nameObject = "Puzzle Play_EN " + numPartida.ToString();
                break;
        }

        // Reports the screen name built above, for example "Puzzle Play_EN 3" at English stage 3.
        GAManager.SendScreenAnalytics(nameObject);


        Debug.Log("el valor del guardado es" + PlayerPrefs.GetInt("saveIsPaused"));
        // saveIsPaused is 0 for a fresh level and 1 for a resumed one. Any other value runs
        // neither branch and builds no level.
        if (PlayerPrefs.GetInt("saveIsPaused") == 0)
        {
            Debug.Log("estoy intentado cargar nuevo");  
            // Relies on an object named GameController carrying a callDB component; if either is
            // missing, the lookup or call fails.
            GameObject ControllerGO = GameObject.Find("GameController");
            var DataBase = ControllerGO.GetComponent<callDB>();
            DataBase.LoadNewLevel();

        }


        
        if (PlayerPrefs.GetInt("saveIsPaused")==1)
        {
            Debug.Log("voy a ejecutar una carga de nivel");
            // Rebuilds the level from the image names and word that updateLevel stored last time.
            updateLevel(PlayerPrefs.GetString("text1"), PlayerPrefs.GetString("text2"), PlayerPrefs.GetString("text3"), PlayerPrefs.GetString("text4"), PlayerPrefs.GetString("word"));
            // Stops HelpFPics from forcing slot 0 in a resumed game.
            helpFirstTime = true;
            // Runs as a coroutine so that restoring tile positions happens after the level objects
            // have been created.
            StartCoroutine(LoadGame());
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Builds a level from image resource names and the answer word. It persists the inputs, sizes
    /// the slot arrays, creates the slots, chooses the tile count, fills in the answer letters plus
    /// decoys, then shuffles, saves and lays out the tiles. When resuming, the shuffled order is
    /// read back instead of generated.
    /// </summary>
    public void updateLevel(string img1, string img2, string img3, string img4, string word)
    {
        // These keys are what Start passes back in on resume, so the same level can be rebuilt.
        PlayerPrefs.SetString("text1", img1);
        PlayerPrefs.SetString("text2", img2);
        PlayerPrefs.SetString("text3", img3);
        PlayerPrefs.SetString("text4", img4);
        PlayerPrefs.SetString("word", word);

        Debug.Log("estoy creando la escena");

        //cargamos imagenes y longitud del nombre
        imagen1.sprite = Resources.Load<Sprite>(img1);
        // Only the first two image names are shown on screen; the other two are only persisted.
        imagen2.sprite = Resources.Load<Sprite>(img2);
        wordLength = word.Length;
        wordPosition = new GameObject[wordLength];
        trueWord = new string[wordLength];
        helped = new int[wordLength];
        colocados = new GameObject[wordLength];
        maxLetra = new int[wordLength];
        // posible has one entry per letter, just like the other slot arrays.
        posible = new string[word.Length];
        int i = 0;
        for (int j = 0; j < wordLength; j++)
        {
            // One empty slot per letter, placed under panelWord in word order.
            var go = Instantiate(prefabWord);
            go.transform.SetParent(panelWord.transform, false);
            wordPosition[j] = go;
        }
        int MaxWordLenght;
        // Stages up to Constants.EasyKeyboardMax get exactly one tile per letter. Later stages get
        // twice the word length, clamped to between 8 and 16.
        if (numPartida <= Constants.EasyKeyboardMax)
        {
            MaxWordLenght = wordLength;
        }
        else
        {
            // For example, 3 letters give 6, raised to 8; 5 letters give 10; 9 letters give 18,
            // cut to 16.
            if (wordLength * 2 > 16)
            {
                MaxWordLenght = 16;
            }
            else
            {
                if (wordLength * 2 < 8)
                {
                    MaxWordLenght = 8;
                }
                else
                {
                    MaxWordLenght = wordLength * 2;
                }
            }
        }
        Debug.Log("Maxwordlengh" + MaxWordLenght);
        // caracteres and letrasPosition always have the same length, so a tile index is also a
        // letter index.
        caracteres = new string[MaxWordLenght];
        letrasPosition = new GameObject[MaxWordLenght];



        //copiamos las letras de la palabra
        foreach (char d in word)
        {
            // The answer fills the first wordLength entries in order, and i is left pointing at
            // the first entry free for decoys.
            caracteres[i] = d.ToString();
            trueWord[i] = d.ToString();
            i++;
        }




        // Decoys come from the alphabet for the language code stored under "language".
        st = GetLanguageString();

        //función para mezclar las letras por si acierta por casualidad no pasa nada
        if (PlayerPrefs.GetInt("saveIsPaused") == 1)
        {
            //la primera vez jugamos sin random para poder igulear con la partida de guardado
            for (int j = 0; j < caracteres.Length; j++)
            {
                // On resume, the tile order saved under characters0, characters1 and so on is
                // reused. Tiles then appear where they were, and LoadGame can find them by letter.
                caracteres[j] = PlayerPrefs.GetString("characters" + j);
            }
            for (int j = 0; j < caracteres.Length; j++)
            {
                Debug.Log(caracteres[j]);
            }
        }
        else //cuando ya nos hemos guardado random
        {
            // This passes if any language's stage counter is above EasyKeyboardMax. When
            // MaxWordLenght equals the word length, the loop below runs zero times anyway.
            if (PlayerPrefs.GetInt("pantalla", 0) > Constants.EasyKeyboardMax
                || PlayerPrefs.GetInt("pantalla_EN", 0) > Constants.EasyKeyboardMax
                || PlayerPrefs.GetInt("pantalla_FR", 0) > Constants.EasyKeyboardMax
                || PlayerPrefs.GetInt("pantalla_DE", 0) > Constants.EasyKeyboardMax
                || PlayerPrefs.GetInt("pantalla_RU", 0) > Constants.EasyKeyboardMax
                || PlayerPrefs.GetInt("pantalla_PT", 0) > Constants.EasyKeyboardMax)
            {
                // Adds MaxWordLenght minus the word length decoys; for example, 8 tiles and a
                // 3-letter word give 5 decoys.
                for (int j = 0; j < MaxWordLenght - word.Length; j++)
                {
                    if (i <= MaxWordLenght)
                    {
                        //añadimos caracteres random
                        char f = st[UnityEngine.Random.Range(0, st.Length)];
                        // Each time the drawn letter is found anywhere in caracteres, a new letter
                        // is drawn and the scan restarts from index 0. So every decoy differs from
                        // the answer letters and from earlier decoys, while unfilled null entries
                        // never match.
                        for (int g = 0; g < caracteres.Length; g++)
                        {
                            if (f.ToString() == caracteres[g])
                            {
                                //repetimos proceso si la letra es igual a una palabra existente
                                Debug.Log("la letra es igual" + f);
                                f = st[UnityEngine.Random.Range(0, st.Length)];
                                //reseteamos el bucle sobre si aun pudiera ser igual (g++ lo deja en el primer índice)
                                g = -1;
                            }
                        }
                        caracteres[i] = f.ToString();
                        i++;
                    }
                }
            }

            //mezclamos las letras de la respuesta
            for (int j = 0; j < caracteres.Length; j++)
            {
                // Fisher–Yates shuffle: entry j swaps with a random index from j to the last one,
                // since Random.Range excludes its int maximum. Answer letters therefore end up in
                // random tile positions.
                string tmp = caracteres[j];
                int r = UnityEngine.Random.Range(j, caracteres.Length);
                caracteres[j] = caracteres[r];
                caracteres[r] = tmp;
            }

            //añadimos guardado
            for (int j = 0; j < caracteres.Length; j++)
            {
                // Saves the shuffled order so that a resumed game shows the same layout.
                PlayerPrefs.SetString("characters" + j, caracteres[j]);
            }
        }

        //creamos las letras y las agrupamos por filas
        for (int j = 0; j < caracteres.Length; j++)
        {
            // The first half of the tiles goes into rowAnswer and the rest into row2Answer. With 8
            // tiles that is 4 and 4; with 5 tiles, 5 / 2 = 2 go on top and 3 below.
            if (j < caracteres.Length / 2)
            {
                var go = Instantiate(prefabLetra);
                letrasPosition[j] = go;
                Text text;
                text = go.GetComponentInChildren<Text>();
                text.text = caracteres[j].ToString();
                go.transform.SetParent(rowAnswer.transform, false);
                WordProperties props = go.GetComponent<WordProperties>();
                // myLetra is the value used to match tiles to slots and to saved letters.
                props.myLetra = caracteres[j].ToString();


            }
            else
            {
                var go = Instantiate(prefabLetra);
                letrasPosition[j] = go;
                Text text;
                text = go.GetComponentInChildren<Text>();
                text.text = caracteres[j].ToString();
                go.transform.SetParent(row2Answer.transform, false);
                WordProperties props = go.GetComponent<WordProperties>();
                props.myLetra = caracteres[j].ToString();
            }

        }



    }
    //funcion para saber la posición del elemento colocado

    // ReSharper disable once InconsistentNaming
    public Vector3 GiveMeMyPosition(int positionPlaced)
    {
        // Returns the slot's world position raised 0.16 on y, the same offset WordInteract uses
        // when placing a tile.
        Vector3 positionToReturn = new Vector3(wordPosition[positionPlaced].transform.position.x, wordPosition[positionPlaced].transform.position.y + 0.16f, wordPosition[positionPlaced].transform.position.z);
        return positionToReturn;
    }

    //método para colocar coger y posicionar piezas
    public void WordInteract(GameObject GO, bool placed)
    {

        // Handles a tap on a tile. A tile in the tray (placed false) moves into the first free
        // slot; a placed tile goes back to where it came from. Either way the slots are then
        // checked for fullness and the state is saved.
        audioclick.Play();

        WordProperties wordProperties = GO.GetComponent<WordProperties>();
        // Finds the first slot with maxLetra 0; for example, occupancy [1,1,0] gives currentLetra
        // 2. If the scan reaches the last index without finding one, every slot is full, so
        // placing is disabled.
        for (int i = 0; i < wordLength; i++)
        {
            if (maxLetra[i] == 0)
            {
                currentLetra = i;
                break;
            }
            if(i== wordLength - 1)
            {
                //cuando ya no caben más letras no te permite seguir
                canplace = false;
                lombrizAnimator.SetBool("animar", true);
            }
        }

        if (!placed)
        {
            if (canplace && !wordProperties.locked)
            {
                // Remembers the tile's tray spot in viewport coordinates so that a later removal
                // can send it back there.
                wordProperties.LastPosition = Camera.main.WorldToViewportPoint(GO.transform.position);
                // The tile records its slot index, which the removal branch and HelpFPics read
                // back.
                wordProperties.positionPlaced = currentLetra;
                GO.transform.position = new Vector3(wordPosition[currentLetra].transform.position.x, wordPosition[currentLetra].transform.position.y + 0.16f, wordPosition[currentLetra].transform.position.z);
                colocados[currentLetra] = GO;
                posible[currentLetra] = wordProperties.myLetra;
                Image imag = GO.GetComponent<Image>();
                Color col = imag.color;
                col.a = 0;
                // Marks the slot as taken so that the next scan skips it.
                maxLetra[currentLetra] = 1;


                wordProperties.placed = true;


                // Runs after every placement, so the word can be solved by any tile that completes
                // it.
                CheckWin();

                // The first free slot was the last one, so every slot is now full.
                if (currentLetra == wordLength - 1)
                {
                    //cuando ya no caben más letras no te permite seguir
                    canplace = false;
                    lombrizAnimator.SetBool("animar", true);
                }
            }

        }
        else
        {
            // Hinted tiles are locked and never come back out, and nothing moves after a win.
            if (!finish && !wordProperties.locked)
            {
                Debug.Log("quito elemento");
                // Clears the tile's own slot entry, but only if its letter is present in some
                // slot.
                for (int j = 0; j < posible.Length; j++)
                {
                    if (posible[j] == wordProperties.myLetra)
                    {
                        posible[wordProperties.positionPlaced] = null;
                    }
                }
                // Frees the tile's slot; the next placement scan will find the first free slot
                // again.
                currentLetra = wordProperties.positionPlaced;
                maxLetra[currentLetra] = 0;
                colocados[currentLetra] = null;
                // Sends the tile back to its remembered tray spot, then sets its local z to 0 so
                // it stays in the UI plane.
                GO.transform.position = Camera.main.ViewportToWorldPoint(wordProperties.LastPosition);
                RectTransform rect = GO.GetComponent<RectTransform>();
                Vector3 pos = rect.localPosition;
                pos.z = 0.0f;
                rect.localPosition = pos;
                wordProperties.placed = false;

                // At least one slot is now free again, so placing is allowed once more.
                canplace = true;
                lombrizAnimator.SetBool("animar", false);
            }
        }
        //comprobamos en animacion
        countPosible = 0;
        // Counts the slots holding a letter, correct or not. When all are filled the animator flag
        // is set. This is skipped after a win because CheckWin sets dontSave.
        if (!dontSave)
        {
            for (int j = 0; j < posible.Length; j++)
            {
                if (posible[j] != string.Empty && posible[j] != null)
                {
                    Debug.Log("el valor de posible es" + posible[j]);
                    countPosible++;
                    if (countPosible == posible.Length)
                    {
                        Debug.Log("el valor de countPosible es" + countPosible + " y el valor de posible es" + posible.Length);
                        Debug.Log("activo la animación de la ayuda");
                        lombrizAnimator.SetBool("animar", true);
                        
                    }
                }
            }
        }


        // Saves after every interaction, so the arrangement survives a restart.
        SaveGame();
    }
    //Función para comprobar si acierta
    private void CheckWin()
    {
        // Counts the slots whose letter matches the answer at the same index. Since each index is
        // counted once, the total reaches the word length only when every slot matches; an empty
        // slot is null and never matches.
        int correctas = 0;
        for (int i = 0; i < trueWord.Length; i++)
        {
            if (posible[i] == trueWord[i])
            {
                correctas++;
                if (correctas == trueWord.Length)
                {
                    // The numPartida key is a separate PlayerPrefs counter, not the numPartida
                    // field.
                    int spacePlayerPrefs = PlayerPrefs.GetInt("numPartida", 1);
                    PlayerPrefs.SetInt("numPartida", spacePlayerPrefs+1);
                    finish = true;
                    // Clearing the flag makes the next Start load a new level instead of resuming.
                    PlayerPrefs.SetInt("saveIsPaused", 0);
                    Debug.Log("el valor de guardado es " + PlayerPrefs.GetInt("saveIsPaused"));
                    PlayerPrefs.SetInt("pantallaTotal", PlayerPrefs.GetInt("pantallaTotal", 1) + 1);
                    
                    // Advances the active language's stage counter. Because its default is 1, the
                    // first win stores 2.
                    switch (PlayerPrefs.GetInt("languageID")) 
                    {
                        case 0:
                            PlayerPrefs.SetInt("pantalla_EN", PlayerPrefs.GetInt("pantalla_EN", 1) + 1);
                            break;
                        case 1:
                            PlayerPrefs.SetInt("pantalla", PlayerPrefs.GetInt("pantalla", 1) + 1);
                            break;
                        case 2:
                            PlayerPrefs.SetInt("pantalla_FR", PlayerPrefs.GetInt("pantalla_FR", 1) + 1);
                            break;
                        case 3:
                            PlayerPrefs.SetInt("pantalla_DE", PlayerPrefs.GetInt("pantalla_DE", 1) + 1);
                            break;
                        case 4:
                            PlayerPrefs.SetInt("pantalla_PT", PlayerPrefs.GetInt("pantalla_PT", 1) + 1);
                            break;
                        case 5:
                            PlayerPrefs.SetInt("pantalla_RU", PlayerPrefs.GetInt("pantalla_RU", 1) + 1);
                            break;
                        default:
                            break;
                    }

                    // Awards Constants.coinsWin and shows the new balance immediately.
                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + Constants.coinsWin);

                    Refreshcoins();
                  
                    // Clears the saved slot and hint data; dontSave then stops SaveGame from
                    // writing it again.
                    ResetSave();
                    dontSave = true;
                    popUP.SetActive(true);
                    lombrizAnimator.SetBool("animar", false);
                }
            }

        }

    }

    public void Refreshcoins()
    {
        coinText.text = PlayerPrefs.GetInt("coins").ToString();
    }

    //coloca una letra en su posición correcta
    public void HelpFPics()
    {
        // Locks one correct letter into a random slot not yet hinted, allowing at most one hint
        // per letter. It then repeats the full-slots check from WordInteract.
        if(helpTimes < trueWord.Length)
        {

            int helper = UnityEngine.Random.Range(0, wordPosition.Length);
            if (helped[helper] == 1)
            {
                // Keeps drawing until it finds a slot that has not been hinted.
                while (helped[helper] == 1)
                {
                    helper = UnityEngine.Random.Range(0, wordPosition.Length);
                }
            }
            //Control para que la primera vez siempre coloque la primera letra
            if (!helpFirstTime)
            {
                // In a fresh session, the first hint always goes to slot 0.
                helper = 0;
                helpFirstTime = true;
            }
            string letter = trueWord[helper];
            Debug.Log("la letra que buscamos es" + letter);
            // Uses the first unlocked tile carrying the target letter; the break below stops after
            // one is moved.
            for (int i = 0; i < letrasPosition.Length; i++)
            {
                WordProperties wordRefereces = letrasPosition[i].GetComponent<WordProperties>();
                if (wordRefereces.myLetra == letter && !wordRefereces.locked)
                {
                    Debug.Log("encuentro la pieza a sustituir");
                    // An unlocked tile already sitting in the target slot is sent back to its tray
                    // spot, making room.
                    if (colocados[helper] != null)
                    {
                        Debug.Log("quito la pieza");
                        WordProperties wordProperties = colocados[helper].GetComponent<WordProperties>();
                        if (!wordProperties.locked)
                        {
                            colocados[helper].transform.position = Camera.main.ViewportToWorldPoint(wordProperties.LastPosition);

                            wordProperties.placed = false;
                            canplace = true;
                            lombrizAnimator.SetBool("animar", false);
                        }


                    }
                    // If the chosen tile was already in another slot, that slot is freed before
                    // the tile moves.
                    if (wordRefereces.placed)
                    {
                        maxLetra[wordRefereces.positionPlaced] = 0;
                        posible[wordRefereces.positionPlaced] = null;
                    }
                        // Hinted tiles sit 0.18 above the slot, while manual placements use 0.16.
                        letrasPosition[i].transform.position = new Vector3(wordPosition[helper].transform.position.x, wordPosition[helper].transform.position.y + 0.18f, wordPosition[helper].transform.position.z);
                        posible[helper] = wordRefereces.myLetra;
                        maxLetra[helper] = 1;
                        wordRefereces.locked = true;
                        wordRefereces.placed = true;
                        wordRefereces.positionPlaced = helper;
                        // The help keys let LoadGame relock hinted slots; maxHelp holds the index
                        // of the latest hinted slot.
                        PlayerPrefs.SetInt("help" + helper, 1);
                        PlayerPrefs.SetInt("maxHelp", helper);
                        Image imag = letrasPosition[i].GetComponent<Image>();
                        imag.color = new Color(255, 0, 255, 255);

                        helped[helper] = 1;

                        helpTimes++;
                        SaveGame();

                        // A hint can complete the word, so CheckWin runs here too.
                        CheckWin();
                        break;

                }

            }
        }
        countPosible = 0;
        if (!dontSave)
        {
            for (int j = 0; j < posible.Length; j++)
            {
                if (posible[j] != string.Empty && posible[j] != null)
                {
                    countPosible++;
                    if (countPosible == posible.Length)
                    {
                       
                        lombrizAnimator.SetBool("animar", true);

                    }
                }
            }
        }

    }


    //Devuelve el set de caracteres random según el idioma
    public string GetLanguageString()
    {
        string firstString;
        // Picks the decoy alphabet by the two-letter code stored under "language", which is a
        // different key from the languageID used in Start. Unknown codes get the default set.
        switch (PlayerPrefs.GetString("language"))
        {

            case "_EN":
                firstString = "ABCDEFGHIJKLMNOPRSTUV";
                break;
            case "_ES":
                firstString = "ABCDEFGIJLMNOPRSTUV";
                break;
            case "_FR":
                firstString = "ABCDEFGHIJKLMNOPQRSTUVÇ";
                break;
            case "_RU":
                firstString = "АБВГДЕЁЖЗИЙКЛМНОПРСТУФХЦЧШЩЪЫЬЭЮЯ";
                break;
            case "_DE":
                firstString = "ABCDEFGHIJKLMNOPQRSTUVWXYZß";
                break;
            case "_SV":
                firstString = "ABCDEFGHIJKLMNOPQRSTUVWXYZÅÄÖ";
                break;
            case "_PL":
                firstString = "ABCDEFGHIJKLMNOPQRSTUVWXYZĄĆĘŁŃÓŚŹŻ";
                break;
            case "_CS":
                firstString = "ABCDEFGHIJKLMNOPQRSTUVWXYZČĎŇŘŠŤŽÁÉĚÍÓÚŮÝ";
                break;
            case "_PT":
                firstString = "ABCDEFGHIJKLMNOPQRSTUVÇ";
                break;
            case "_IT":
                firstString = "ABCDEFGHIJKLMNOPQRSTUVWXYZÀÈÌÒÙ";
                break;
            case "_NL":
                firstString = "ABCDEFGHIJKLMNOPQRSTUVWXYZÁÉÓË";
                break;
            case "_BG":
                firstString = "АБВГДЕЖЗИЙКЛМНОПРСТУФХЦЧШЩЪЬЮЯ";
                break;
            case "_UK":
                firstString = "AБBГҐДЕЄЖЗИIЇЙКЛМНОПPСТУФХЦЧШЩЬЮЯ";
                break;
            case "_TR":
                firstString = "ABCÇDEFGĞHIİJKLMNOÖPRSŞTUÜVYZ";
                break;
            case "_SK":
                firstString = "AÁÄBCČDĎEÉFGHIÍJKLĹĽMNŇOÓÔPQRŔSŠTŤUÚVWXYÝZŽ";
                break;
            default:
                firstString = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                break;
        }

        return firstString;



    }

    private void Awake()
    {
    }
    //funcion de guardado de las posiciones para reanudar
    // ReSharper disable once InconsistentNaming
    private void SaveGame()
    {

        // helpTimes is written even when dontSave is set.
        PlayerPrefs.SetInt("helpTimes", helpTimes);
        if (!dontSave)
        {
            Debug.Log("se está ejecutando el savegame");
            // Records how many slots were saved, which LoadGame uses as its loop bound and helped
            // size.
            PlayerPrefs.SetInt("wordLenght", posible.Length);
            Debug.Log(" lo que estoy intentando guardar es" + PlayerPrefs.GetInt("wordLenght"));
            for (int i = 0; i < posible.Length; i++)
            {
                // Writes each slot's letter, null when empty, and marks the game as resumable on
                // the next Start.
                PlayerPrefs.SetString("letter" + i, posible[i]);
                PlayerPrefs.SetInt("saveIsPaused", 1);
            }
        }      
    }
    private void ResetSave()
    {
        Debug.Log("se resetea todo");
        PlayerPrefs.SetInt("helpTimes", 0);
        // The loop body runs only once, because it sets maxHelp to 0. That single pass clears
        // help0 through help7.
        PlayerPrefs.SetInt("maxHelp", 8);

        for(int j = 0; j < PlayerPrefs.GetInt("maxHelp"); j++)
        {
            PlayerPrefs.SetInt("help" + j, 0);
            PlayerPrefs.SetInt("help1", 0);
            PlayerPrefs.SetInt("help2", 0);
            PlayerPrefs.SetInt("help3", 0);
            PlayerPrefs.SetInt("help4", 0);
            PlayerPrefs.SetInt("help5", 0);
            PlayerPrefs.SetInt("help6", 0);
            PlayerPrefs.SetInt("help7", 0);
            PlayerPrefs.SetInt("maxHelp", 0);
        }

        // Clears the saved tile order and slot letters for indices 0 to 7.
        for (int j = 0; j < 8; j++)
        {
            PlayerPrefs.SetString("characters"+j, null);
            PlayerPrefs.SetString("letter"+j, null);
        }
    }
    // ReSharper disable once InconsistentNaming
    private IEnumerator LoadGame()
    {

        // Restores the hint count and recreates helped at the saved word length.
        helpTimes = PlayerPrefs.GetInt("helpTimes");
        helped = new int[PlayerPrefs.GetInt("wordLenght")];
        Debug.Log("estoy intentando cargar la partida");
        //Le añadimos un delay para darle tiempo al game object
        yield return new WaitForSecondsRealtime(0f);
        // The zero-second realtime wait resumes on a later frame, after Start has returned.
        Debug.Log("estoy intentando cargar la partida en su fase dos");
            bool find = false;
        Debug.Log("el número de letras que teníamo es" + PlayerPrefs.GetInt("wordLenght"));
         // For each saved slot, looks for the first unplaced tile with that letter, first in
         // rowAnswer and then in row2Answer. The tile is moved there and recorded in the slot
         // arrays just as a manual placement would be.
         for (int j = 0; j < PlayerPrefs.GetInt("wordLenght"); j++)
         {
            if (PlayerPrefs.GetString("letter" + j) != null)
            {
                
                for (int k = 0; k < rowAnswer.transform.childCount; k++)
                {
                    WordProperties localWordProperties = rowAnswer.transform.GetChild(k).GetComponent<WordProperties>();
                    if (localWordProperties.myLetra == PlayerPrefs.GetString("letter" + j) && !localWordProperties.placed)
                    {
                        // Stores the tray spot with z set to 0, so a later removal returns the
                        // tile there.
                        localWordProperties.LastPosition = Camera.main.WorldToViewportPoint(rowAnswer.transform.GetChild(k).transform.position);
                        localWordProperties.LastPosition.z = 0;
                        localWordProperties.positionPlaced = j;
                        Debug.Log("voy a moverrrrrr");
                        rowAnswer.transform.GetChild(k).transform.position = new Vector3(wordPosition[j].transform.position.x, wordPosition[j].transform.position.y + 0.18f, wordPosition[j].transform.position.z);
                        colocados[j] = rowAnswer.transform.GetChild(k).gameObject; 
                        posible[j] = localWordProperties.myLetra; 
                        maxLetra[j] = 1;

                        // Slots that were hinted get back their lock, their colour and their
                        // helped mark.
                        if(PlayerPrefs.GetInt("help"+ j )== 1)
                        {
                            helped[j] = 1;
                            localWordProperties.locked = true;
                            localWordProperties.placed = true;
                            Image imag = rowAnswer.transform.GetChild(k).GetComponent<Image>();
                            imag.color = new Color(255, 0, 255, 255);
                        }

                        localWordProperties.placed = true;


                        // A restored arrangement is checked like a live one.
                        CheckWin();

                        if (currentLetra == wordLength - 1)
                        {
                            //cuando ya no caben más letras no te permite seguir
                            canplace = false;
                            lombrizAnimator.SetBool("animar", true);
                        }
                        // find is true only after a match in the first row; any non-matching child
                        // resets it, which sends the search on to row2Answer.
                        find = true;
                        break;
                    }
                    else find = false;
                }

                if (!find)
                {
                    for (int k = 0; k < row2Answer.transform.childCount; k++)
                    {
                        WordProperties localWordProperties = row2Answer.transform.GetChild(k).GetComponent<WordProperties>();
                        if (localWordProperties.myLetra == PlayerPrefs.GetString("letter" + j) && !localWordProperties.placed)
                        {
                            localWordProperties.LastPosition = Camera.main.WorldToViewportPoint(row2Answer.transform.GetChild(k).transform.position);
                            localWordProperties.LastPosition.z = 0;
                            localWordProperties.positionPlaced = j;
                            row2Answer.transform.GetChild(k).transform.position = new Vector3(wordPosition[j].transform.position.x, wordPosition[j].transform.position.y + 0.18f, wordPosition[j].transform.position.z);
                            colocados[j] = row2Answer.transform.GetChild(k).gameObject;
                            posible[j] = localWordProperties.myLetra;//ponemos en el hueco la letra recogida
                            maxLetra[j] = 1;

                            if (PlayerPrefs.GetInt("help" + j) == 1)
                            {
                                helped[j] = 1;
                                localWordProperties.locked = true;
                                localWordProperties.placed = true;
                                Image imag = row2Answer.transform.GetChild(k).GetComponent<Image>();
                                imag.color = new Color(255, 0, 255, 255);
                            }

                            localWordProperties.placed = true;


                            CheckWin();

                            if (currentLetra == wordLength - 1)
                            {
                                //cuando ya no caben más letras no te permite seguir
                                canplace = false;
                                lombrizAnimator.SetBool("animar", true);
                            }
                            
                            break;
                        }
                        
                    }
                   
                }
            }
        }

    }

    private void OnApplicationQuit()
    {
    }

    private void OnApplicationPause()
   {
    }

    private void LoadProtection()
    {
        // Clears the resume flag when pantalla matches loadedScreen and isLoaded is 1; otherwise
        // it resets isLoaded to 0.
        if (PlayerPrefs.GetInt("pantalla") == PlayerPrefs.GetInt("loadedScreen") && PlayerPrefs.GetInt("isLoaded") == 1)
        {
            PlayerPrefs.SetInt("saveIsPaused", 0);
        }
        else
        {
            PlayerPrefs.SetInt("isLoaded", 0);
        }
    }

    IEnumerator FirstHelp()
    {
        // Gives the first hint after 0.2 seconds of scaled game time, rather than inside Start.
        yield return new WaitForSeconds(0.2f);
        HelpFPics();
    }

}

public static class GAManager
{
    /// <summary>
    /// GAManager.SendEventAnalytics ("");
    /// </summary>
    /// <param name="pEvent">Categories (you want to track)</param>
    /// <returns></returns>
    public static void SendEventAnalytics(string pEvent)
    {
        // One event hit that uses the same string for category, action and label.
        if (!Constants.debugMode)
        {
            SA.Analytics.Google.Manager.Client.CreateHit(SA.Analytics.Google.HitType.Event);
            SA.Analytics.Google.Manager.Client.SetEventCategory(pEvent);
            SA.Analytics.Google.Manager.Client.SetEventAction(pEvent);
            SA.Analytics.Google.Manager.Client.SetEventLabel(pEvent);
            SA.Analytics.Google.Manager.Client.Send();
        }
    }
    /// <summary>
    /// GAManager.SendScreenAnalytics ("");
    /// </summary>
    /// <param name="pScreen">Name of the screen or Scene you want to track</param>
    /// <returns></returns>
    public static void SendScreenAnalytics(string pScreen)
    {
        // Sends a screen hit under the given name unless debug mode is on.
        if (!Constants.debugMode)
        {
            SA.Analytics.Google.Manager.Client.SendScreenHit(pScreen);
        }
    }

    public static void Initialize()
    {
        // Starts tracking in the analytics client.
        SA.Analytics.Google.Manager.StartTracking();
    }
}

using UnityEngine;

public class LogicController : MonoBehaviour
{
    public int moves;
    public Sprite[] XO;
    public int activePlayer;
    public bool playerCanPlay;
    public int IQPlayer;
    public float IQK;
    public GameObject xWin;
    public GameObject oWin;
    public GameObject padre;
    public float timePassed;

    public int[] gridContent = new int[9]; // que hay en cada hueco del grid, 0 nada, 1 X, 2 O

    void Start()
    {
        timePassed = PlayerPrefs.GetFloat("timePassed");
        // Por defecto comienza jugando el jugador del primer turno 
        activePlayer = 1;
        //semi-Inteligencia en funcion del nivel del jugador
        IQPlayer = PlayerPrefs.GetInt("IQPlayer");
        Debug.Log("la inteligencia acumulada es" + IQPlayer);
        // se transforma en valor entre 0 y 1
        IQK = IQPlayer / 100f;
        if(IQK >= 1)
        {
            IQK = 1;
        }
    }
    private void Update()
    {
        timePassed = timePassed + Time.deltaTime;
    }
    /* 
        * Este movimiento se ejecuta cuando el "jugador" es el algoritmo
        * además primero comprueba  si gana en el siguiente movimiento
        */
    public int doMoveArtificialIdiot()
    {
        int position = -1;

        // Primero miro si gano en el siguiente movimiento
        for (int i = 0; i < 3 && (position == -1); i++)       //busco el mejor movimiento por filas
        {
            position = isPossibleToWinRow(i, 2);
        }
        for (int i = 0; i < 3 && (position == -1); i++)       // busco el mejor movimiento por columnas
        {
            position = isPossibleToWinColumn(i, 2);
        }
        if (position == -1)                                          // busco el mejor movimiento en diagonal1
        {
            int[] row = { 0, 4, 8 };
            position = isPossibleToWinDiag(row, 2);
        }
        if (position == -1)                                         // busco el mejor movimiento en diagonal2
        {
            int[] row = { 6, 4, 2 };
            position = isPossibleToWinDiag(row, 2);
        }
        // Despues aleatoriamente evito que el otro gane en el proximo movimiento
        if (Random.value <= IQK)
        {
            for (int i = 0; i < 3 && (position == -1); i++)    //busco el mejor movimiento por filas
            {
                position = isPossibleToWinRow(i, 1);
            }
            for (int i = 0; i < 3 && (position == -1); i++)    //busco el mejor movimiento por columnas
            {
                position = isPossibleToWinColumn(i, 1);
            }
            if (position == -1)                                        //busco el mejor movimiento en diagonal1
            {
                int[] row = { 0, 4, 8 };
                position = isPossibleToWinDiag(row, 1);
            }
            if (position == -1)                                       //busco el mejor movimiento en diagonal2
            {
                int[] row = { 6, 4, 2 };
                position = isPossibleToWinDiag(row, 1);
            }

        }
        // por ultimo si el resto de casos no funciona lanzo un numero random
        if (position == -1)
        {
            position = doMoveRandom();
        }
        return position;
    }

    /*
     * Esta funcion comprueba si se ha ganado la partida
     * o en caso de empate
     */
    public int isFinished(int pPosition)     // devuelve 0 empate, 1 win player 1, 2 win player2, -1 no ha terminado
    {
        int lineLength = 3;                                 //longitud de cada linea horizontal o vertical
        int pPositionHorizontal = pPosition / lineLength;   //en que fila esta el click
        int pPositionVertical = pPosition % lineLength;     //en que columna esta el click

        int[] gridContent = this.gridContent;   // nos traemos el vector con todo el contenido para mira si se ha ganado

       
        int wins = -1;                          //Variable que otorga posibles victorias

        // Horizontal win
        if (gridContent[lineLength * pPositionHorizontal] == gridContent[lineLength * pPositionHorizontal + 1] && gridContent[lineLength * pPositionHorizontal] == gridContent[lineLength * pPositionHorizontal + 2])
        {
            //we have a winner. Make the game not clickable to win the game
            wins = gridContent[lineLength * pPositionHorizontal];
            ganaHorizontal(pPositionHorizontal, wins);
        }

        // Vertical win
        if (gridContent[pPositionVertical] == gridContent[lineLength + pPositionVertical] && gridContent[pPositionVertical] == gridContent[lineLength * 2 + pPositionVertical])
        {
            //we have a winner. Make the game not clickable to win the game
            wins = gridContent[pPositionVertical];
            ganaVertical(pPositionVertical, wins);
        }

        // Diagonal win
        if (pPosition == 0 || pPosition == 4 || pPosition == 8)
        {
            if (gridContent[0] == gridContent[4] && gridContent[0] == gridContent[8])
            {
                //we have a winner. Make the game not clickable to win the game
                wins = gridContent[0];
                ganaDiagonal1(wins);
            }
        }
        // Antidiagonal win
        if (pPosition == 2 || pPosition == 4 || pPosition == 6)
        {
            if (gridContent[2] == gridContent[4] && gridContent[2] == gridContent[6])
            {
                //we have a winner. Make the game not clickable to win the game
                wins = gridContent[2];
                ganaDiagonal2(wins);
            }
        }
        if (wins == -1 && moves == 9)
        {
            wins = 0;
        }
        return wins;

    }

    /*
    * Esta funcion comprueba si es posible ganar con un movimiento en una fila
    * - x : que fila mira
    * - pPlayer : cual es el simbolo que quieres que gane
    * - devuelve la posicion que hay que clicar para ganar
    */
    public int isPossibleToWinRow(int x, int pPlayer)
    {
        int[] gridContent = this.gridContent;
        int lineLength = 3;
        string row = gridContent[lineLength * x] + "" + gridContent[lineLength * x + 1] + "" + gridContent[lineLength * x + 2];
        if (countChar(row, pPlayer) == 2 && countChar(row, 0) == 1)
        {
            return lineLength * x + findChar(row, 0);
        }
        return -1;
    }
    /*
     * Esta funcion comprueba si es posible ganar con un movimiento en una columna
     * - y : que columna mira
     * - pPlayer : cual es el simbolo que quieres que gane
     * - devuelve la posicion que hay que clicar para ganar
     */
    public int isPossibleToWinColumn(int y, int pPlayer)
    {
        int[] gridContent = this.gridContent;
        int lineLength = 3;
        string column = gridContent[y] + "" + gridContent[lineLength + y] + "" + gridContent[lineLength * 2 + y];
        if (countChar(column, pPlayer) == 2 && countChar(column, 0) == 1)
        {
            return lineLength * findChar(column, 0) + y;
        }
        return -1;
    }
    /*
      * Esta funcion comprueba si es posible ganar con un movimiento en una diaginal
      * - diag : que filas mira
      * - pPlayer : cual es el simbolo que quieres que gane
      * - devuelve la posicion que hay que clicar para ganar
      */
    public int isPossibleToWinDiag(int[] diag, int pPlayer)
    {
        int[] gridContent = this.gridContent;
        string column = gridContent[diag[0]] + "" + gridContent[diag[1]] + "" + gridContent[diag[2]];
        if (countChar(column, pPlayer) == 2 && countChar(column, 0) == 1)
        {
            return diag[findChar(column, 0)];
        }
        return -1;
    }
    /*
     * Esta funcion genera un random
     * devuelve numero random entre 0 y 8
     */
    public int doMoveRandom()
    {
        Debug.Log("entrando en random");
        int position = -1;

        float randomOrAlgorithm = Random.value;

        if (gridContent[4] == 0 && randomOrAlgorithm <= 0.5f)
        {
            position = 4;
        }
        // si no genero uno random.
        else
        {
            int[] cornerPositions = { 0, 2, 6, 8 };                                                                                                     // miro que no exista una esquina por defcto a 0
            string corners = gridContent[cornerPositions[0]] + "" + gridContent[cornerPositions[1]] + "" + gridContent[cornerPositions[2]] + "" + gridContent[cornerPositions[3]];
            int queAlgorithm = countChar(corners, 0);
            if (queAlgorithm > 0 && randomOrAlgorithm <= (0.5f * IQK))                                                                                  //si las esquinas son todas 0, avance, si esta lleno de 1 o 2 random, y me pongo en una de esas dos opciones
            {
                position = cornerPositions[findChar(corners, 0, Random.Range(0, queAlgorithm))];                                                        // miro por esquinas que esten vacias. con posición random de las posibles que hay
            }
            else                                                                                                                                          // el algoritmo miro si hay sitio disponible ahora las esquinas en
            {
                while (position == -1 || gridContent[position] != 0)
                {
                    position = Random.Range(0, 9);
                }
            }

        }

        return position;
    }
    /*
    * Esta funcion encuentra el caracter pChar en pString 
    * devuelve la primera ocurrencia
    */
    public int findChar(string pString, int pChar)
    {
        for (int i = 0; i < pString.Length; i++)
        {
            if (pChar.ToString() == pString.Substring(i, 1))
            {
                return i;
            }
        }
        return -1;
    }
    /* 
     * Esta funcion encuentra el caracter pChar en pString en la posicion pOcurrence
     * devuelve la primera posicion/ocurrencia del pString
     */
    public int findChar(string pString, int pChar, int pOcurrence)
    {
        int ocurrences = 0; // contado octurrencia que quieres encontrar 
        for (int i = 0; i < pString.Length; i++)
        {
            if (pChar.ToString() == pString.Substring(i, 1))     // si encuentras pChar que empiece a contar las ocurrencias hasta llegar a poccurence
            {
                if (ocurrences == pOcurrence)
                {
                    return i;
                }
                ocurrences++;
            }
        }
        return -1;

    }
    /*
    * contador de caracteres
    * pString: palabra para cotar
    * pchar : valor del caracter a contar
    * devuelve: numero de caracteres del valor pchar
    */
    public int countChar(string pString, int pChar)
    {
        int count = 0;
        for (int i = 0; i < pString.Length; i++)
        {
            if (pChar.ToString() == pString.Substring(i, 1))
            {
                count++;
            }
        }
        return count;
    }
    /*
     * este era un metodo para actualizar logical controller durante el juego
     */
    public void ActualiceGrindContent(int position)
    {
        gridContent[position] = activePlayer;
    }
    /*
     * estos metodos sustituyen los sprites de la linea ganadora por los de victoria
     */
    public void ganaDiagonal1(int value)
    {
        GameObject pos0 = GameObject.Find("pos0");
        GameObject pos4 = GameObject.Find("pos4");
        GameObject pos8 = GameObject.Find("pos8");
        SpriteRenderer spriteRenderer0 = pos0.GetComponent<SpriteRenderer>();
        spriteRenderer0.sprite = null;
        SpriteRenderer spriteRenderer4 = pos4.GetComponent<SpriteRenderer>();
        spriteRenderer4.sprite = null;
        SpriteRenderer spriteRenderer8 = pos8.GetComponent<SpriteRenderer>();
        spriteRenderer8.sprite = null;

        if (value == 1)
        {
            GameObject sprite0 = Instantiate(xWin, new Vector2(pos0.transform.position.x, pos0.transform.position.y), Quaternion.identity);
            sprite0.transform.parent = padre.transform;
            GameObject sprite4 = Instantiate(xWin, new Vector2(pos4.transform.position.x, pos4.transform.position.y), Quaternion.identity);
            sprite4.transform.parent = padre.transform;
            GameObject sprite8 = Instantiate(xWin, new Vector2(pos8.transform.position.x, pos8.transform.position.y), Quaternion.identity);
            sprite8.transform.parent = padre.transform;

        }
        else
        {
            GameObject sprite0 = Instantiate(oWin, new Vector2(pos0.transform.position.x, pos0.transform.position.y), Quaternion.identity);
            sprite0.transform.parent = padre.transform;
            GameObject sprite4 = Instantiate(oWin, new Vector2(pos4.transform.position.x, pos4.transform.position.y), Quaternion.identity);
            sprite4.transform.parent = padre.transform;
            GameObject sprite8 = Instantiate(oWin, new Vector2(pos8.transform.position.x, pos8.transform.position.y), Quaternion.identity);
            sprite8.transform.parent = padre.transform;
        }
    }
    public void ganaDiagonal2(int value)
    {
        GameObject pos2 = GameObject.Find("pos2");
        GameObject pos4 = GameObject.Find("pos4");
        GameObject pos6 = GameObject.Find("pos6");
        SpriteRenderer spriteRenderer2 = pos2.GetComponent<SpriteRenderer>();
        spriteRenderer2.sprite = null;
        SpriteRenderer spriteRenderer4 = pos4.GetComponent<SpriteRenderer>();
        spriteRenderer4.sprite = null;
        SpriteRenderer spriteRenderer6 = pos6.GetComponent<SpriteRenderer>();
        spriteRenderer6.sprite = null;

        if (value == 1)
        {
            GameObject sprite2 = Instantiate(xWin, new Vector2(pos2.transform.position.x, pos2.transform.position.y), Quaternion.identity);
            sprite2.transform.parent = padre.transform;
            GameObject sprite4 = Instantiate(xWin, new Vector2(pos4.transform.position.x, pos4.transform.position.y), Quaternion.identity);
            sprite4.transform.parent = padre.transform;
            GameObject sprite6 = Instantiate(xWin, new Vector2(pos6.transform.position.x, pos6.transform.position.y), Quaternion.identity);
            sprite6.transform.parent = padre.transform;

        }
        else
        {
            GameObject sprite2 = Instantiate(oWin, new Vector2(pos2.transform.position.x, pos2.transform.position.y), Quaternion.identity);
            sprite2.transform.parent = padre.transform;
            GameObject sprite4 = Instantiate(oWin, new Vector2(pos4.transform.position.x, pos4.transform.position.y), Quaternion.identity);
            sprite4.transform.parent = padre.transform;
            GameObject sprite6 = Instantiate(oWin, new Vector2(pos6.transform.position.x, pos6.transform.position.y), Quaternion.identity);
            sprite6.transform.parent = padre.transform;
        }
    }
    public void ganaHorizontal(int x, int value)
    {
        int pos0 = x * 3;
        int pos1 = (x * 3) + 1;
        int pos2 = (x * 3) + 2;

        string number0 = "pos" + pos0;
        string number1 = "pos" + pos1;
        string number2 = "pos" + pos2;

        Debug.Log(number0);
        Debug.Log(number1);
        Debug.Log(number2);

        GameObject pos0Cell = GameObject.Find(number0);
        GameObject pos1Cell = GameObject.Find(number1);
        GameObject pos2Cell = GameObject.Find(number2);
        SpriteRenderer spriteRenderer0 = pos0Cell.GetComponent<SpriteRenderer>();
        spriteRenderer0.sprite = null;
        SpriteRenderer spriteRenderer1 = pos1Cell.GetComponent<SpriteRenderer>();
        spriteRenderer1.sprite = null;
        SpriteRenderer spriteRenderer2 = pos2Cell.GetComponent<SpriteRenderer>();
        spriteRenderer2.sprite = null;

        if (value == 1)
        {
            GameObject sprite0 = Instantiate(xWin, new Vector2(pos0Cell.transform.position.x, pos0Cell.transform.position.y), Quaternion.identity);
            sprite0.transform.parent = padre.transform;
            GameObject sprite1 = Instantiate(xWin, new Vector2(pos1Cell.transform.position.x, pos1Cell.transform.position.y), Quaternion.identity);
            sprite1.transform.parent = padre.transform;
            GameObject sprite2 = Instantiate(xWin, new Vector2(pos2Cell.transform.position.x, pos2Cell.transform.position.y), Quaternion.identity);
            sprite2.transform.parent = padre.transform;
        }

        else
        {
            GameObject sprite0 = Instantiate(oWin, new Vector2(pos0Cell.transform.position.x, pos0Cell.transform.position.y), Quaternion.identity);
            sprite0.transform.parent = padre.transform;
            GameObject sprite1 = Instantiate(oWin, new Vector2(pos1Cell.transform.position.x, pos1Cell.transform.position.y), Quaternion.identity);
            sprite1.transform.parent = padre.transform;
            GameObject sprite2 = Instantiate(oWin, new Vector2(pos2Cell.transform.position.x, pos2Cell.transform.position.y), Quaternion.identity);
            sprite2.transform.parent = padre.transform;
        }
    }

    public void ganaVertical(int y, int value)
    {
        int pos0 = y;
        int pos1 = y + 3;
        int pos2 = y + 6;

        string number0 = "pos" + pos0;
        string number1 = "pos" + pos1;
        string number2 = "pos" + pos2;

        GameObject pos0Cell = GameObject.Find(number0);
        GameObject pos1Cell = GameObject.Find(number1);
        GameObject pos2Cell = GameObject.Find(number2);
        SpriteRenderer spriteRenderer0 = pos0Cell.GetComponent<SpriteRenderer>();
        spriteRenderer0.sprite = null;
        SpriteRenderer spriteRenderer1 = pos1Cell.GetComponent<SpriteRenderer>();
        spriteRenderer1.sprite = null;
        SpriteRenderer spriteRenderer2 = pos2Cell.GetComponent<SpriteRenderer>();
        spriteRenderer2.sprite = null;

        if (value == 1)
        {
            GameObject sprite0 = Instantiate(xWin, new Vector2(pos0Cell.transform.position.x, pos0Cell.transform.position.y), Quaternion.identity);
            sprite0.transform.parent = padre.transform;
            GameObject sprite1 = Instantiate(xWin, new Vector2(pos1Cell.transform.position.x, pos1Cell.transform.position.y), Quaternion.identity);
            sprite1.transform.parent = padre.transform;
            GameObject sprite2 = Instantiate(xWin, new Vector2(pos2Cell.transform.position.x, pos2Cell.transform.position.y), Quaternion.identity);
            sprite2.transform.parent = padre.transform;
        }

        else
        {
            GameObject sprite0 = Instantiate(oWin, new Vector2(pos0Cell.transform.position.x, pos0Cell.transform.position.y), Quaternion.identity);
            sprite0.transform.parent = padre.transform;
            GameObject sprite1 = Instantiate(oWin, new Vector2(pos1Cell.transform.position.x, pos1Cell.transform.position.y), Quaternion.identity);
            sprite1.transform.parent = padre.transform;
            GameObject sprite2 = Instantiate(oWin, new Vector2(pos2Cell.transform.position.x, pos2Cell.transform.position.y), Quaternion.identity);
            sprite2.transform.parent = padre.transform;
        }

    }
}

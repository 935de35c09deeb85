/*
 * Runs one typing battle. SetUp spawns the enemy chosen through EnemyTransition, wires the
 * components and potion events and opens the player's turn. AttackPrompt shows a word and starts
 * the timer; SubmitAttack stops it, scores the text with calcPoints and the speed multiplier, and
 * starts playerAttack, which damages the enemy and goes on to GameWon or EnemyTurn. EnemyTurn
 * deals 10 damage and returns to the player's turn or calls GameLost. Four bonus flags start true,
 * are cleared by slow answers, mismatched words or potion use, and are paid out in GameWon.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

using UnityEngine.SceneManagement;

using System.Threading;



public class Main : MonoBehaviour
{

    public States state;

    public GameObject enemyGO;
    public GameObject battleUIgo;
    public GameObject popUpGO;
    public GameObject playerGO;
    private GameObject enemyManagerGO;

    public Transform enemyLoc;
    public Transform bossLoc;
    public Transform playerLoc;
    public TypePrompt prompt;

    public TextAsset TextFile;


    private string wordToType;

    private BattleUI battleUI;
    private BattlePopUps popUps;

    private Timer timer;

    private SpeedModifier speedModifier;
    private int speedScore;
    private int battleScore;
    private BattlePlayer battlePlayer;
    private BattleEnemy battleEnemy;

    private EnemyTransition enemyTransition;

    private GameWon gameWonScreen;

    public GameObject gameWonGO;

    private bool accuracyBonus = true;
    private bool speedBonus = true;
    private bool healthPotBonus = true;
    private bool attackPotBonus = true;



    // Start is called before the first frame update
    void Start()
    {
        // Set default difficulty here
        state = States.START;
        // Difficulty must be set before SetUp, which passes prompt.getDifficultyNum() to
        // ScoreManager.
        prompt.setDifficulty("MEDIUM");
        SetUp();

    }

    public void SetUp()
    {
        // Set enemy prefab based on what enemy was selected before loading scene
        enemyManagerGO = GameObject.FindWithTag("EnemyMngr");
        enemyTransition = enemyManagerGO.GetComponent<EnemyTransition>();
        // This replaces enemyGO with a spawned instance, so it must run before battleEnemy is read
        // from enemyGO below; an unknown enemy name leaves enemyGO as assigned.
        setEnemyPrefab(enemyTransition);

        battlePlayer = playerGO.GetComponent<BattlePlayer>();
        battleEnemy = enemyGO.GetComponent<BattleEnemy>();
        battleUI = battleUIgo.GetComponent<BattleUI>();
        gameWonScreen = gameWonGO.GetComponent<GameWon>();

        if (enemyTransition.getCurrEnemy() == "Boss") {
            battleUI.BossSetUp();
        }


        popUps = popUpGO.GetComponent<BattlePopUps>();

        timer = GetComponent<Timer>();
        speedModifier = GetComponent<SpeedModifier>();


        // Using a potion clears the matching score bonus through these handlers.
        battlePlayer.HealthPotUsed += usedHealthPot;
        battlePlayer.AttackPotUsed += usedAttackPot;

        // Set difficulty for score calculation
        ScoreManager.setDifficulty(prompt.getDifficultyNum());

        state = States.PLAYERTURN;
        PlayerTurn();
    }


    void setEnemyPrefab(EnemyTransition enemyTrans)
    {
        switch (enemyTrans.getCurrEnemy())
        {
            case "Bug":
                enemyGO = Instantiate(enemyTransition.bugPrefab, enemyLoc);
                break;
            case "Bot":
                enemyGO = Instantiate(enemyTransition.botPrefab, enemyLoc);
                break;
            case "Boss":
                enemyGO = Instantiate(enemyTransition.bossPrefab, bossLoc);
                break;
            default:
                Debug.Log("Incorrect enemy type set in main");
                break;

        }
    }


    void PlayerTurn()
    {
        popUps.DisplayPlayerTurnPU();
    }

    IEnumerator playerAttack(int dmg)
    {
        yield return new WaitForSeconds(1f);
        // Damage lands before the animations; isAlive is checked only after the waits below.
        battleEnemy.enemyDmg(dmg);

        battlePlayer.animator.SetTrigger("attack");
        yield return new WaitForSeconds(.6f);

        battleEnemy.animator.SetTrigger("hurt");



        StartCoroutine(popUps.DisplayPlayerDmgPU(dmg));

        yield return new WaitForSeconds(0.5f);

        if (!battleEnemy.isAlive)
        {
            battleEnemy.animator.SetTrigger("die");
            battlePlayer.animator.SetTrigger("victory");
            yield return new WaitForSeconds(1f);
            StartCoroutine(GameWon());

        }
        else
        {
            state = States.ENEMYTURN;
            Debug.Log("Enemy health: " + battleEnemy.currHP.ToString() + " /100");
            prompt.removePrompt();
            StartCoroutine(EnemyTurn());
        }


    }

    public IEnumerator GameWon()
    {
        state = States.WON;
        // The defeated enemy's xpDrop goes through addExp, which may turn it into a skill point.
        battlePlayer.addExp(battleEnemy.xpDrop);
        battlePlayer.animator.SetBool("usingUlt", false);

        // ScoreReport receives battleScore before the bonuses are added below; the total is then
        // banked with ScoreManager and saved with the player.
        battleUI.ScoreReport(accuracyBonus, speedBonus, healthPotBonus, attackPotBonus, battleScore, prompt.getDifficultyNum());
        //calculate bonus score
        if (accuracyBonus) { battleScore += ScoreManager.getAccuracyScore(); }
        if (speedBonus) { battleScore += ScoreManager.getSpeedScore(); }
        if (healthPotBonus) { battleScore += ScoreManager.getHealthPotScore(); }
        if (attackPotBonus) { battleScore += ScoreManager.getAttackPotScore(); }


        ScoreManager.addPoints(battleScore);
        ScoreManager.forceSave();

        battlePlayer.savePlayer();

        yield return new WaitForSeconds(5f);

        // A boss win shows the win screen; any other win reloads the "battle" autosave that
        // LoadBattleScene writes before entering the battle.
        if (enemyTransition.getCurrEnemy() == "Boss")
        {
            StartCoroutine(gameWonScreen.showUI());
        }
        else
        {
            SaveGame.autoLoad("battle");
        }

    }

    public void GameLost()
    {


        battlePlayer.animator.SetTrigger("die");

        // Losing then subtracts half the current score with integer division, so 900 drops to 450
        // and 901 to 451.
        state = States.LOST;

        //calculate score penalty
        ScoreManager.subPoints(ScoreManager.getScore() / 2);
        ScoreManager.forceSave();

        StartCoroutine(battleUI.GameOver());
    }
    //This essentially loads up the most recently loaded map or any other autosave map

    public void ContinueGame()
    {
        SaveGame.loadGame();
    }

    public void EndGame()
    {
        FindObjectOfType<SceneFader>().StartCoroutine(FindObjectOfType<SceneFader>().FadeAndLoadScene(
        SceneFader.FadeDirection.In, "MainMenu"));
    }

    IEnumerator EnemyTurn()
    {
        yield return new WaitForSeconds(1f);
        battlePlayer.animator.SetBool("usingUlt", false);

        StartCoroutine(popUps.DisplayEnemyTurnPU()); //Enemy Turn Popup
        StartCoroutine(popUps.DisplayEnemyDmgPU(10)); //Enemy Damage Popup

        battleEnemy.animator.SetTrigger("attack");
        yield return new WaitForSeconds(.4f);
        // Enemy damage is fixed at 10 per turn, so full health of 100 lasts ten hits: the tenth,
        // at health 10, sets isAlive false.
        battlePlayer.takeDmg(10);

        battleUI.TakeDamage(10);

        battlePlayer.animator.SetTrigger("hurt");

        yield return new WaitForSeconds(1f); 
        
        if (!battlePlayer.isAlive)
        {
            GameLost();
        }
        else
        {
            state = States.PLAYERTURN;
            battleUI.endEnemyTurn();

            PlayerTurn();
        }

    }

    public void AttackPrompt()
    {

        // A word is handed out only during the player's turn; calls in any other state are
        // ignored.
        if (state != States.PLAYERTURN)
        return;

        wordToType = prompt.GetWord(); //Grabs random word from text file and sets text

        prompt.SetPrompt(wordToType);

        // The timer runs until SubmitAttack ends it, so the whole time the word is shown counts.
        timer.startTimer();


    }

    public void SubmitAttack() //When player types and enters
    {

        float timePlayerSubmits = timer.endTimer();

        speedScore = speedModifier.getSpeedModifier(prompt.getDifficulty(), timePlayerSubmits);

        timer.resetTimer();
        string submittedWord = gameObject.GetComponent<GetInput>().getText();
        // Scored once, so a perfect word shows its pop-up once.
        int points = calcPoints(wordToType, submittedWord);
        // Pending ultimate damage is added before the multiplier, so it is multiplied too.
        int damage = battlePlayer.getCurrDmg() + points;



        // Example: ultimate bonus 10 plus 6 points gives 16, and at multiplier 3 the attack deals
        // 48.
        damage *= speedScore;

        // The score uses the points alone: 6 × 3 × 100 adds 1800; any multiplier below 3 then
        // costs the speed bonus.
        battleScore += points * speedScore * 100;


        // End bonuses if failed prompt
        if (speedScore <= 2) { speedBonus = false; }
        if (!wordToType.TrimEnd(wordToType[wordToType.Length - 1]).Equals(submittedWord))
        {
            accuracyBonus = false;
        }

        StartCoroutine(playerAttack(damage));

        battleUI.enemyTakeDamage(damage);


        battlePlayer.setCurrDmg(0);

        chargeUltimate();
    }

    public void chargeUltimate()
    {
        if (!battleUI.usedUlt)
        {
            // Each submitted word adds 25 to the ultimate charge until battleUI reports it used.
            battleUI.ChargeUlt(25);
        }

    }

    /// <summary>
    /// Fills a table where each cell holds the length of the common run ending at goal[i-1] and
    /// input[j-1], keeping the longest in result. goalLength is lowered first, so only goal's first
    /// Length-1 characters are matched and goalLength then counts them.
    /// </summary>
    public int calcPoints(string goal, string input)
    {

        // Null input scores 0; empty input also ends at 0, since no cell rises above zero.
        if (input == null)
        {
            return 0;
        }

        int goalLength = goal.Length;
        int inputLength = input.Length;

        int result = 0;

        int[,] dynamicArray = new int[goalLength+1, inputLength+1];
        goalLength--;

        for (int i = 0; i <= goalLength; i++)
        {
            for (int j = 0; j <= inputLength; j++)
            {
                if (i == 0 || j == 0)
                {
                    dynamicArray[i, j] = 0;
                }
                else if (goal[i - 1] == input[j - 1])
                {
                    dynamicArray[i, j] = (dynamicArray[i - 1, j - 1]) + 1;
                    result = Math.Max(result, dynamicArray[i,j]);
                }
                else
                {
                    dynamicArray[i, j] = 0;
                }
            }
        }

        // For a 5-character goal, 4 characters are matched: an input equal to those 4 scores 5 and
        // shows the perfect pop-up, a longer input containing them scores 3, and a best run of 2
        // scores 2.
        if(result == 0) { return 0; }

        //check for too many inputs
        if (result == goalLength && inputLength > goalLength)
        {
            return result - 1;
        }
        else if (result == goalLength)
        {                       //Perfect
            StartCoroutine(popUps.DisplayPerfectPU());
            return goalLength + 1;
        }
        else { return result; }
    }

    private void usedHealthPot(System.Object sender, EventArgs e)
    {
        healthPotBonus = false;
    }

    private void usedAttackPot(System.Object sender, EventArgs e)
    {
        attackPotBonus = false;
    }


    public static void setWordBank(string lessonName)
    {

    }
}

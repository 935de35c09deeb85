/*
 * Drives the battle screen. It keeps the player's health, the ult charge and the enemy's health in
 * step with three bars. It toggles the attack, ult and item buttons between turns, and hands typed
 * attacks on to Main. Start caches BattlePlayer and Main and hides the game-over and score
 * screens. After that, button handlers and outside calls move the turn along: AttackPress, then
 * onInputEntered, then endEnemyTurn. GameOver fades in the loss screen in steps. ScoreReport adds
 * the earned bonuses to a battle score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BattleUI : MonoBehaviour
{
    public int maxHealth = 100;
    public int maxUlti = 100;
    public int enemyHealth = 100;
    public int health;
    public int ulti;
    /// <summary>
    /// True once ChargeUlt has pushed ulti past 99; UltPress only fires the ult while it is true.
    /// </summary>
    public bool usedUlt;

    public HealthBar hpBar;
    public HealthBar ultBar;
    public HealthBar enemyHp;

    public Button attackButton;
    public Button ultButton;
    public Button itemsButton;
    public GameObject mainBattle;
    /// <summary>
    /// Taken from mainBattle in Start; the attack handlers forward to it, so Start must run before
    /// any button press.
    /// </summary>
    private Main main;

    public InputField inputF;

    public GameObject playerGO;
    private BattlePlayer battlePlayer;
    private BattleEnemy battleEnemy;


    public Animator ultAnimation;

    //inventory
    public GameObject inventoryUI;
    /// <summary>
    /// Tracks whether ItemPress last opened or closed inventoryUI; it starts false in Start.
    /// </summary>
    private bool isOpen;

    // game over
    public Image gameOverScreen;
    public Text gameOverText;
    public Text continueText;
    public Button yesContinue;
    public Button noContinue;

    // score screen
    public GameObject ScoreScreen;
    public GameObject noAccBonus;
    public GameObject accBonusText;
    public GameObject noHealthBonus;
    public GameObject healthBonusText;
    public GameObject noSpeedBonus;
    public GameObject speedBonusText;
    public GameObject noAttackBonus;
    public GameObject attackBonusText;
    public GameObject performanceText;
    public GameObject totalScoreText;

    public GameObject disableForBossGO;
    public GameObject enableForBossGO;
    // Start is called before the first frame update
    void Start()
    {
        ScoreScreen.SetActive(false);
        battlePlayer = playerGO.GetComponent<BattlePlayer>();
        // Health starts from BattlePlayer's own value rather than maxHealth, so the bar can begin
        // below full.
        health = battlePlayer.getHealth();
        main = mainBattle.GetComponent<Main>();
        ulti = 0;
        hpBar.SetMaxHealth(maxHealth);
        hpBar.SetHealth(health);
        enemyHp.SetHealth(100);
        ultBar.SetHealth(0);
        inputF.enabled = false;
        ultAnimation.enabled = true;
        // Alpha is forced to zero so GameOver's CrossFadeAlpha calls fade these elements in from
        // invisible.
        gameOverScreen.canvasRenderer.SetAlpha(0);
        gameOverText.canvasRenderer.SetAlpha(0);
        continueText.canvasRenderer.SetAlpha(0);
        yesContinue.gameObject.SetActive(false);
        noContinue.gameObject.SetActive(false);
        isOpen = false;
        // Whenever BattlePlayer reports a health change, HealDamage re-reads its health into this
        // class and the bar.
        battlePlayer.OnHealthChanged += HealthChanged;
    }

    void HealthChanged(object sender, System.EventArgs e) 
    {
        HealDamage();
    }

    public void AttackPress()
    {
        deactivateButtons();
        // The input box stays disabled outside an attack; it is enabled and focused here so the
        // player can type at once.
        inputF.enabled = true;
        inputF.Select();
        main.AttackPrompt();
    }

    public void onInputEntered()
    {
        // The attack goes to Main before the box is cleared, so Main sees what was typed.
        main.SubmitAttack();
        deactivateButtons();
        clearInput(inputF);
        inputF.enabled = false;
    }

    public void endEnemyTurn()
    {
        activateButtons();
    }

    public void UltPress()
    {
        if (usedUlt)
        {
            // AttackPress disables every button, then resetUlt empties the charge and disables the
            // ult button a second time.
            battlePlayer.useUlt();
            AttackPress();
            resetUlt();
        } else
        {
            Debug.Log("Ult not ready yet");
        }
    }

    public void resetUlt()
    {
        ultBar.SetHealth(0);
        ulti = 0;
        ultButton.enabled = false;
        usedUlt = false;
    }

    public void ultReady()
    {
        ultButton.enabled = true;
        usedUlt = true;
    }

    public void ItemPress()
    {
        if (!isOpen)
        {
            BattleSoundManager.playSound("menu");
            inventoryUI.SetActive(true);
            isOpen = true;
        } else
        {
            inventoryUI.SetActive(false);
            isOpen = false;
        }
    }

    public void TakeDamage(int damage)
    {
        // This lowers only the local copy and the bar; the next HealDamage overwrites it with
        // BattlePlayer's value.
        health -= damage;
        hpBar.SetHealth(health);
    }

    public void enemyTakeDamage(int damage)
    {
        enemyHealth -= damage;
        enemyHp.SetHealth(enemyHealth);
    }

    public void HealDamage()
    {
        health = battlePlayer.getHealth();
        hpBar.SetHealth(battlePlayer.getHealth());
    }

    // the games equivelent of "charging" or building a charge, when ult reaches 100 it can be used 
    public void ChargeUlt(int charge)
    {
        ulti += charge;
        // Worked example: ulti 90 plus charge 15 gives 105, above 99, so the ult becomes ready and
        // the bar is set to 105.
        if (ulti > 99)
        {
            ultReady();
            ultBar.SetHealth(ulti);
        } else
        {
            ultBar.SetHealth(ulti);
        }
        Debug.Log("ulti = " + ulti);
    }

    // turn off the ability to use menus
    public void deactivateButtons()
    {
        attackButton.enabled = false;
        ultButton.enabled = false;
        itemsButton.enabled = false;
    }

    // default the selection to attack so players can just press spacebar to attack
    public void activateButtons()
    {
        attackButton.enabled = true;
        ultButton.enabled = true;
        itemsButton.enabled = true;
        attackButton.Select();
    }
    
    // clear the text in attack input box after attack has been submitted
    public void clearInput(InputField inputField)
    {
        // The field is focused before being emptied, so it keeps input focus for the next attack.
        inputField.Select();
        inputField.text = "";
    }

    public IEnumerator GameOver()
    {
        hpBar.SetHealth(0);
        // The false argument means the fades follow Time.timeScale, the same as the WaitForSeconds
        // steps between them.
        gameOverScreen.CrossFadeAlpha(1, 2, false);
        yield return new WaitForSeconds(2);
        gameOverText.CrossFadeAlpha(1, 1, false);
        yield return new WaitForSeconds(1);
        continueText.CrossFadeAlpha(1, 1, false);
        yield return new WaitForSeconds(1);
        // The continue buttons appear only after the fades, about four seconds in, and Yes is
        // selected for keyboard use.
        yesContinue.gameObject.SetActive(true);
        noContinue.gameObject.SetActive(true);
        yesContinue.Select();

    }

    /// <summary>
    /// Each bonus flag hides its "no bonus" object, shows its value and adds it to battleScore. The
    /// values come from ScoreManager, scaled by its own difficulty setting. With ScoreManager
    /// difficulty 2, a battleScore of 300 plus the accuracy and speed bonuses gives 300 + 1000 +
    /// 1000 = 2300.
    /// </summary>
    public void ScoreReport(bool accuracyBonus, bool speedBonus, bool healthPotBonus, bool attackPotBonus, int battleScore, int difficulty)
    {
        ScoreScreen.SetActive(true);

        performanceText.GetComponent<Text>().text = battleScore.ToString();

        int accScore = ScoreManager.getAccuracyScore();
        int hpScore = ScoreManager.getHealthPotScore();
        int spdScore = ScoreManager.getSpeedScore();
        int attScore = ScoreManager.getAttackPotScore();

        if (accuracyBonus)
        {
            noAccBonus.SetActive(false);
            accBonusText.GetComponent<Text>().text = accScore.ToString();
            battleScore += accScore;
        }

        if (healthPotBonus)
        {
            noHealthBonus.SetActive(false);
            healthBonusText.GetComponent<Text>().text = hpScore.ToString();
            battleScore += hpScore;
        }

        if (speedBonus)
        {
            noSpeedBonus.SetActive(false);
            speedBonusText.GetComponent<Text>().text = spdScore.ToString();
            battleScore += spdScore;
        }

        if (attackPotBonus)
        {
            noAttackBonus.SetActive(false);
            attackBonusText.GetComponent<Text>().text = attScore.ToString();
            battleScore += attScore;
        }

        totalScoreText.GetComponent<Text>().text = battleScore.ToString();
    }


    public void BossSetUp()
    {
        // Swaps one object for another so boss battles can use a different layout.
        disableForBossGO.SetActive(false);
        enableForBossGO.SetActive(true);
    }
}

/*
 * Drives the skill-tree panel: it copies skill points and three stat levels from PlayerScr, shows
 * the points left, and lets the player raise Attack, Endurance or Ultimate one level per point up
 * to MAX_LVL. Each stat has four buttons found by name in the scene, and only the one for the next
 * level is interactable. An upgrade writes the new values straight back to PlayerScr, swaps which
 * button is open and moves the UI selection through buttonsArray.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SkillTree : MonoBehaviour
{
    public GameObject playerObj;
    public PlayerScr player;
    public GameObject[] buttonsArray;
    /// <summary>
    /// Highest level of each stat and also the number of buttons per stat, used by the loops that
    /// rebuild button state.
    /// </summary>
    private const int MAX_LVL = 4;

    /// <summary>
    /// Local copies of the PlayerScr values, refreshed by getStats and written back on every
    /// upgrade.
    /// </summary>
    public int skill_points;
    public int attack_stat;
    public int endurance_stat;
    public int ultimate_stat;

    void Awake()
    {
        // player must be set before getStats reads from it, so this lookup comes first.
        player = playerObj.GetComponent<PlayerScr>();
        getStats();
        updateStats();

        // Check to see if buttons should be enabled/disabled depending on stat value 
        for (int i = 1; i <= MAX_LVL; i++)
        {
            // All twelve buttons are greyed first, then only the next level of each stat is opened
            // below.
            disableButton("AttackButton" + i);
            disableButton("EnduranceButton" + i);
            disableButton("UltimateButton" + i);
        }

        // A stat at level 2 opens AttackButton3; at MAX_LVL no button opens because every level is
        // taken.
        if (attack_stat < MAX_LVL)
        {
            enableButton("AttackButton" + (attack_stat + 1));
        }
        if(endurance_stat < MAX_LVL)
        {
            enableButton("EnduranceButton" + (endurance_stat + 1));
        }
        if(ultimate_stat < MAX_LVL)
        {
            enableButton("UltimateButton" + (ultimate_stat + 1));
        }
    }

    /// <summary>
    /// Refreshes the stats and buttons each time the panel is shown.
    /// </summary>
    void OnEnable()
    {
        // On first activation this runs right after Awake; later it picks up stats changed while
        // the panel was hidden.
        getStats();
        updateStats();
        
        // Check to see if buttons should be enabled/disabled depending on stat value 
        for (int i = 1; i <= MAX_LVL; i++)
        {
            disableButton("AttackButton" + i);
            disableButton("EnduranceButton" + i);
            disableButton("UltimateButton" + i);
        }

        if (attack_stat < MAX_LVL)
        {
            enableButton("AttackButton" + (attack_stat + 1));
        }
        if(endurance_stat < MAX_LVL)
        {
            enableButton("EnduranceButton" + (endurance_stat + 1));
        }
        if(ultimate_stat < MAX_LVL)
        {
            enableButton("UltimateButton" + (ultimate_stat + 1));
        }

    }

    void onDisable()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void getStats()
    {
        skill_points = player.skillPoints;
        attack_stat = player.attStat;
        endurance_stat = player.endStat;
        ultimate_stat = player.ultStat;
    }

    // Update tooltip to indicate the player cannot upgrade stats
    private void denyUpgrade()
    {
        // Both tooltip texts are found by object name on every denial; the title is cleared and
        // the description replaced.
        TextMeshProUGUI tooltipTitle = GameObject.Find("TooltipTitle").GetComponent<TextMeshProUGUI>();
        TextMeshProUGUI tooltipDesc = GameObject.Find("TooltipDescription").GetComponent<TextMeshProUGUI>();

        tooltipTitle.text = "";
        tooltipDesc.text = "Not enough skill points!";

        LevelSoundManager.playSound("upgrade_fail");
    }

    // Update total skill points
    private void updateStats()
    {
        // GameObject.Find sees only active objects, so SkillPtsRemaining must be active whenever
        // this runs.
        TextMeshProUGUI skillPtsRemainingText = GameObject.Find("SkillPtsRemaining").GetComponent<TextMeshProUGUI>();
        skillPtsRemainingText.text = "Skill Points: " + skill_points;
    }

    // Button onclick() functions below

    // Greys out the button 
    public void disableButton(string buttonName)
    {
        // Looked up by scene name on each call; the named button must exist and be active.
        Button button = GameObject.Find(buttonName).GetComponent<Button>();
        button.interactable = false;
    }

    // Enables the button 
    public void enableButton(string buttonName)
    {
        Button button = GameObject.Find(buttonName).GetComponent<Button>();
        button.interactable = true;
    }

    // Upgrade the Attack stat
    public void upgradeAttack()
    {
        // Refused when no points remain or the stat is already at MAX_LVL; nothing changes and the
        // fail sound plays.
        if(skill_points == 0 || attack_stat == MAX_LVL)
        {
            denyUpgrade();
            return;
        }

        attack_stat++;
        skill_points--;
        // Written back at once, so PlayerScr holds the upgrade before any save reads it.
        player.attStat = attack_stat;
        player.skillPoints = skill_points;
        updateStats();

        LevelSoundManager.playSound("upgrade_success");

        // After level 1 the selection goes to index 3, after 2 to 6, after 3 to 9, stepping by
        // three.
        switch (attack_stat)
        {
            case 1:
                disableButton("AttackButton1");
                enableButton("AttackButton2");
                moveSelection(3);
                break;
            case 2:
                disableButton("AttackButton2");
                enableButton("AttackButton3");
                moveSelection(6);
                break;
            case 3:
                disableButton("AttackButton3");
                enableButton("AttackButton4");
                moveSelection(9);
                break;
            // At the top level there is no next Attack button, so selection jumps to the first
            // still-interactable entry of buttonsArray.
            case MAX_LVL:
                disableButton("AttackButton4");
                moveSelection(findNextButton());
                break;
        }
        
    }
    
    // Upgrade the Endurance stat
    public void upgradeEndurance()
    {
        if(skill_points == 0 || endurance_stat == MAX_LVL)
        {
            denyUpgrade();
            return;
        }

        endurance_stat++;
        skill_points--;
        player.endStat = endurance_stat;
        player.skillPoints = skill_points;
        updateStats();

        LevelSoundManager.playSound("upgrade_success");

        switch (endurance_stat)
        {
            case 1:
                disableButton("EnduranceButton1");
                enableButton("EnduranceButton2");
                // Endurance steps from index 4 by three: 4, 7, 10.
                moveSelection(4);
                break;
            case 2:
                disableButton("EnduranceButton2");
                enableButton("EnduranceButton3");
                moveSelection(7);
                break;
            case 3:
                disableButton("EnduranceButton3");
                enableButton("EnduranceButton4");
                moveSelection(10);
                break;
            case MAX_LVL:
                disableButton("EnduranceButton4");
                moveSelection(findNextButton());
                break;
        }
    }
 
    // Upgrade the Ultimate stat value
    public void upgradeUltimate()
    {
        if(skill_points == 0 || ultimate_stat == MAX_LVL)
        {
            denyUpgrade();
            return;
        }

        ultimate_stat++;
        skill_points--;
        player.ultStat = ultimate_stat;
        player.skillPoints = skill_points;
        updateStats();

        LevelSoundManager.playSound("upgrade_success");

        switch (ultimate_stat)
        {
            case 1:
                disableButton("UltimateButton1");
                enableButton("UltimateButton2");
                // Ultimate steps from index 5 by three: 5, 8, 11.
                moveSelection(5);
                break;
            case 2:
                disableButton("UltimateButton2");
                enableButton("UltimateButton3");
                moveSelection(8);
                break;
            case 3:
                disableButton("UltimateButton3");
                enableButton("UltimateButton4");
                moveSelection(11);
                break;
            case MAX_LVL:
                disableButton("UltimateButton4");
                moveSelection(findNextButton());
                break;
        }
    }

    // Move the selection to the next button after stat was maxed 
    private void moveSelection(int buttonID)
    {
        // Clearing first gives the target a fresh selection even when it is already selected;
        // buttonID must index buttonsArray.
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(buttonsArray[buttonID]);
    }


    /// <summary>
    /// Scans buttonsArray from index 0, up to 11 and within its length, for the first interactable
    /// button; if entries 0 to 4 are greyed and 5 is open, 5 is returned.
    /// </summary>
    private int findNextButton()
    {
        bool foundButton = false;
        int i;

        // Find what button is available next and return the id number
        for (i = 0; i <= 11 && i < buttonsArray.Length; i++)
        {
            // Once buttons are enabled, we found our next button
            if (buttonsArray[i].GetComponent<Button>().interactable == true)
            {
                foundButton = true;
                break;
            }
        }

        // The break leaves i at the match; without one i has run past the end, so 0 is returned.
        return foundButton ? i : 0;
    }
}

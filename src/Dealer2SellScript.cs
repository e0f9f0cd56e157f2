/*
 * Runs the sell screen, where stash units are traded for money at priceMeth per unit. On enable
 * the current stash is taken as a baseline. The arrow buttons move units from
 * MainHero.currentStash into a pending sum, and can never put back more than the baseline.
 * ClickSell adds the pending sum to MainHero.currentMoney and makes the remaining stash the new
 * baseline. ClickExit resets the stash to the baseline, drops any unsold pending sum, and
 * reactivates the city and player.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dealer2SellScript : MonoBehaviour
{
    // методы/характеристики замещения этого объекта на канвасе        
    public PlayManagment gameControllerScript;
    public MainHero playerScript;

    private AudioSource audioClick;
    private AudioSource audioBonus;

    public int priceMeth = 100;
    /// <summary>
    /// Stash count at enable or at the last sale; the down arrows restore units only up to this
    /// value.
    /// </summary>
    private int stashQuantityByEnter;
    /// <summary>
    /// Pending payout for units taken off the stash but not yet sold.
    /// </summary>
    private int moneyGetAfterEnter;

    public Text textStash;
    public Text textMoney;
    public Text textPlayerMoney;


    void OnEnable()
    {
        stashQuantityByEnter = MainHero.currentStash;

        // Needs at least two AudioSource components on this object: the first plays on clicks, the
        // second on a completed sale.
        audioClick = this.GetComponents<AudioSource>()[0];
        audioBonus = this.GetComponents<AudioSource>()[1];

        // первоначальные данные
        textPlayerMoney.text = MainHero.currentMoney.ToString();
        textStash.text = MainHero.currentStash.ToString();
        textMoney.text = moneyGetAfterEnter.ToString();

    }

    public void ClickExit()
    {
        // Undoes unsold changes: units moved into the pending sum go back to the stash and the sum
        // is dropped.
        MainHero.currentStash = stashQuantityByEnter;

        moneyGetAfterEnter = 0;
        textMoney.text = moneyGetAfterEnter.ToString();

        gameControllerScript.city.SetActive(true);
        gameControllerScript.player.SetActive(true);
        playerScript.UpdateTextMoney(0, false);
        playerScript.SetDrugTextAndIcon();

        playerScript.ClickExitGym(true);
        MapScreen._MapClickFromStatus = 0;
    }

    public void ClickSell()
    {
        if(moneyGetAfterEnter > 0)
        {
            audioBonus.Play();
            MainHero.currentMoney += moneyGetAfterEnter;
            textPlayerMoney.text = MainHero.currentMoney.ToString();
        }
        stashQuantityByEnter = MainHero.currentStash;

        moneyGetAfterEnter = 0;
        textMoney.text = moneyGetAfterEnter.ToString();
    }

    public void ClickChangeMeth(bool isUp)
    {
        ClickChangeMethOne(isUp, 0);
    }


    public void ClickChangeMethAll(bool isUp)
    {
        ClickChangeMethOne(isUp, 1);
    }


    // меняем изначальное значение полей в зависимости от character
    public void ClickChangeMethOne(bool isUp, int isFull)
    {
        /*счетчик для поля "money" и поля "stash"*/
        // СТРЕЛКА ВЕРХ
        if(isUp)
        {
            // Example at priceMeth 100 with 5 in stash: one up gives stash 4 and pending 100;
            // up-all from there adds 100 × 4, giving stash 0 and pending 500.
            if(MainHero.currentStash > 0)
            {
                if(isFull > 0)
                {
                    moneyGetAfterEnter += priceMeth * MainHero.currentStash;
                    MainHero.currentStash = 0;
                }
                else
                {
                    MainHero.currentStash--;
                    moneyGetAfterEnter += priceMeth;
                }
                audioClick.Play();
            }
            if(MainHero.currentStash < 0) 
            { 
                MainHero.currentStash = 0; 
            }
        }
        else // СТРЕЛКА Вниз
        {
            // Down works against the baseline: from stash 0, pending 500 and baseline 5, one down
            // gives stash 1 and pending 400, while down-all restores stash 5 and pending 0.
            if(MainHero.currentStash < stashQuantityByEnter)
            {
                if (isFull > 0)
                {
                    MainHero.currentStash = stashQuantityByEnter;
                    moneyGetAfterEnter = 0;
                }
                else
                {
                    MainHero.currentStash++;
                    moneyGetAfterEnter -= priceMeth;
                }
                audioClick.Play();
            }
            if(MainHero.currentStash > stashQuantityByEnter)
            {
                MainHero.currentStash = stashQuantityByEnter;
            }
            if(moneyGetAfterEnter < 0) 
            {
                moneyGetAfterEnter = 0;
            }
        }
        textStash.text = MainHero.currentStash.ToString();
        textMoney.text = moneyGetAfterEnter.ToString();
    }
}

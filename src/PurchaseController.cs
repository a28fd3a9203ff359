/*
 * Runs the ball shop: 15 price balls are bought with the clock balance and 15 task balls are
 * unlocked by achievements. Both static arrays are rebuilt in Awake from PlayerPrefs flags keyed
 * "1" to "29". Price balls use their index as the key and task balls use their index plus 15;
 * "availableBallNumber" stores the selected ball on the same 0 to 29 scale. The click handlers
 * move the selection border and fill the name, price and condition texts. Buying spends
 * "PlayerBalance" through ResetPlayerBalance and then re-checks the unlocks. The same class also
 * serves as a record for one ball, built with its constructor.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseController : MonoBehaviour
{
    public static PurchaseController Instance;
    /// <summary>
    /// Per-ball record fields, filled only on instances built with the constructor.
    /// </summary>
    private string ballName;
    private float speed;
    private int size;
    private string condition;
    private bool isOpen;
    /// <summary>
    /// The last clicked ball on the 0 to 29 scale; OnBuyButtonClicked uses it directly as a
    /// PriceBalls index.
    /// </summary>
    public int G_ballNumber;

    /// <summary>
    /// Counts AddBalance calls; it is not persisted, so it starts again at 0 with each new
    /// instance.
    /// </summary>
    private int secretCounter;

    public GameObject NotEnoughMoneyLayer;
    public GameObject Purchase;
    public GameObject Available;

    public Text DieBonus;
    public Text BallNameText;
    public Text ConditionText;
    public Text PriceText;
    public Text PlayerBalanceText;

    /// <summary>
    /// These are never assigned; they only give the array initializers in the Initialize methods 15
    /// null slots, which are then all replaced.
    /// </summary>
    private PurchaseController Ball0;
    private PurchaseController PriceBall1;
    private PurchaseController PriceBall2;
    private PurchaseController PriceBall3;
    private PurchaseController PriceBall4;
    private PurchaseController PriceBall5;
    private PurchaseController PriceBall6;
    private PurchaseController PriceBall7;
    private PurchaseController PriceBall8;
    private PurchaseController PriceBall9;
    private PurchaseController PriceBall10;
    private PurchaseController PriceBall11;
    private PurchaseController PriceBall12;
    private PurchaseController PriceBall13;
    private PurchaseController PriceBall14;
    /// <summary>
    /// Static, so IAPController can reach TaskBalls through the class name.
    /// </summary>
    public static PurchaseController[] PriceBalls;

    private PurchaseController TaskBall0;
    private PurchaseController TaskBall1;
    private PurchaseController TaskBall2;
    private PurchaseController TaskBall3;
    private PurchaseController TaskBall4;
    private PurchaseController TaskBall5;
    private PurchaseController TaskBall6;
    private PurchaseController TaskBall7;
    private PurchaseController TaskBall8;
    private PurchaseController TaskBall9;
    private PurchaseController TaskBall10;
    private PurchaseController TaskBall11;
    private PurchaseController TaskBall12;
    private PurchaseController TaskBall13;
    private PurchaseController TaskBall14;
    public static PurchaseController[] TaskBalls;
    /// <summary>
    /// Half of this, 15, is the boundary between price balls (0 to 14) and task balls (15 to 29) in
    /// flag keys, the selection index and UnknownImages.
    /// </summary>
    public static int numberOfBalls = 30;

    public Button[] priceBallsButtons;
    public Button[] taskBallsButtons;
    public Image[] priceBallBorders;
    public Image[] taskBallBorders;
    /// <summary>
    /// Indexed by flag key 0 to 29; a cover is active while that ball is locked.
    /// </summary>
    public Image[] UnknownImages;


    public int bonus;
    /// <summary>
    /// Read by CheckForOpeningTaskBalls to unlock task balls 0, 4 and 9 to 14.
    /// </summary>
    public bool level10Complited;
    public bool level20Complited;
    public bool allLevelsComplited;
    /// <summary>
    /// For price balls, condition holds the price as digits, which OnBuyButtonClicked parses; for
    /// task balls it holds the text shown as the unlock requirement.
    /// </summary>
    public PurchaseController(string ballName, int size, string condition, bool isOpen)
    {
        this.ballName = ballName;
        this.size = size;
        this.condition = condition;
        this.isOpen = isOpen;
    }

    private void Awake()
    {
        // Keeps the first instance across scene loads and destroys later ones; Destroy takes
        // effect at the end of the frame, so the rest of Awake still runs on a duplicate.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != null)
        {
            Destroy(gameObject);
        }
        // GetInt returns 0 for a missing key, so a new player starts with balance 0 and ball 0
        // selected.
        PlayerBalanceText.text = PlayerPrefs.GetInt("PlayerBalance").ToString();
        InitializePriceBalls();
        InitializeTaskBalls();
        foreach (Image i in priceBallBorders)
        {
            i.gameObject.SetActive(false);
        }
        foreach (Image i in taskBallBorders)
        {
            i.gameObject.SetActive(false);
        }

        // Example: a stored 18 is at least 15, so task index 3, "Flower 2", gets its border, name
        // and condition; a missing key gives 0, so "Black" is shown with price "0".
        if (PlayerPrefs.GetInt("availableBallNumber") < (numberOfBalls / 2))
        {
            priceBallBorders[PlayerPrefs.GetInt("availableBallNumber")].gameObject.SetActive(true);
            BallNameText.text = PriceBalls[PlayerPrefs.GetInt("availableBallNumber")].getBallName();
            PriceText.text = PriceBalls[PlayerPrefs.GetInt("availableBallNumber")].condition;
        } 
        else if (PlayerPrefs.GetInt("availableBallNumber") >= (numberOfBalls / 2))
        {
            taskBallBorders[PlayerPrefs.GetInt("availableBallNumber") - (numberOfBalls/2)].gameObject.SetActive(true);
            BallNameText.text = TaskBalls[PlayerPrefs.GetInt("availableBallNumber") - (numberOfBalls / 2)].ballName;
            ConditionText.text = TaskBalls[PlayerPrefs.GetInt("availableBallNumber") - (numberOfBalls / 2)].condition;
        }

        // Starts at 1, so ball 0's cover is not changed here; every other cover is shown unless
        // that ball's flag is exactly 1.
        for (int i = 1; i < numberOfBalls; i++)
        {
            UnknownImages[i].gameObject.SetActive(!GetBoolFromPlayerPrefs(i.ToString()));
        }
    }

    void InitializePriceBalls()
    {
        // The static array is replaced on every Awake, duplicates included, and each slot is then
        // refilled from PlayerPrefs.
        PriceBalls = new PurchaseController[] { Ball0, PriceBall1, PriceBall2, PriceBall3, PriceBall4, PriceBall5, PriceBall6, PriceBall7, PriceBall8, PriceBall9, PriceBall10, PriceBall11, PriceBall12, PriceBall13, PriceBall14 };
        // Ball 0 is built open and has no flag read, so it is always available.
        PriceBalls[0]  = new PurchaseController("Black", 10, "0", true);
        // Flag key equals the array index; the price text is parsed as an int when buying.
        PriceBalls[1]  = new PurchaseController("Basket Ball", 10, "10", GetBoolFromPlayerPrefs((1).ToString()));
        PriceBalls[2]  = new PurchaseController("Butterfly", 10, "60", GetBoolFromPlayerPrefs((2).ToString()));
        PriceBalls[3]  = new PurchaseController("Clock", 10, "120", GetBoolFromPlayerPrefs((3).ToString()));
        PriceBalls[4]  = new PurchaseController("Cool", 10, "180", GetBoolFromPlayerPrefs((4).ToString()));
        PriceBalls[5]  = new PurchaseController("Diamond", 10, "240", GetBoolFromPlayerPrefs((5).ToString()));
        PriceBalls[6]  = new PurchaseController("Donut", 10, "300", GetBoolFromPlayerPrefs((6).ToString()));
        PriceBalls[7]  = new PurchaseController("Sun", 10, "360", GetBoolFromPlayerPrefs((7).ToString()));
        PriceBalls[8]  = new PurchaseController("Fire", 10, "480", GetBoolFromPlayerPrefs((8).ToString()));
        PriceBalls[9]  = new PurchaseController("Flower", 10, "600", GetBoolFromPlayerPrefs((9).ToString()));
        PriceBalls[10] = new PurchaseController("Foot Ball", 10, "600", GetBoolFromPlayerPrefs((10).ToString()));
        PriceBalls[11] = new PurchaseController("Globe", 10, "600", GetBoolFromPlayerPrefs((11).ToString()));
        PriceBalls[12] = new PurchaseController("Hurricane", 10, "600", GetBoolFromPlayerPrefs((12).ToString()));
        PriceBalls[13] = new PurchaseController("Insane", 10, "600", GetBoolFromPlayerPrefs((13).ToString()));
        PriceBalls[14] = new PurchaseController("Invisible", 10, "600", GetBoolFromPlayerPrefs((14).ToString()));


    }
    void InitializeTaskBalls()
    {
        TaskBalls = new PurchaseController[] { TaskBall0, TaskBall1, TaskBall2, TaskBall3, TaskBall4, TaskBall5, TaskBall6, TaskBall7, TaskBall8, TaskBall9, TaskBall10, TaskBall11, TaskBall12, TaskBall13, TaskBall14 };
        // Flag keys run from 15 to 29, each the array index plus 15.
        TaskBalls[0] = new PurchaseController("Net", 10, "Complete level 10", GetBoolFromPlayerPrefs((15).ToString()));
        TaskBalls[1] = new PurchaseController("Nut", 10, "Die 100 times", GetBoolFromPlayerPrefs((16).ToString()));
        TaskBalls[2] = new PurchaseController("Pumpkin", 10, "Win 50 times", GetBoolFromPlayerPrefs((17).ToString()));
        TaskBalls[3] = new PurchaseController("Flower 2", 10, "Collect 100 clocks", GetBoolFromPlayerPrefs((18).ToString()));
        TaskBalls[4] = new PurchaseController("Skeleton", 10, "Complete level 20", GetBoolFromPlayerPrefs((19).ToString()));
        TaskBalls[5] = new PurchaseController("Smile", 10, "Buy \"Skeleton\"", GetBoolFromPlayerPrefs((20).ToString()));
        TaskBalls[6] = new PurchaseController("Snowflake", 10, "Collect 500 clocks", GetBoolFromPlayerPrefs((21).ToString()));
        TaskBalls[7] = new PurchaseController("Star", 10, "Buy 100 clocks", GetBoolFromPlayerPrefs((22).ToString()));
        TaskBalls[8] = new PurchaseController("Sun2", 10, "Collect 1000 clocks", GetBoolFromPlayerPrefs((23).ToString()));
        TaskBalls[9] = new PurchaseController("Super Star", 10, "Complete all levels", GetBoolFromPlayerPrefs((24).ToString()));
        TaskBalls[10] = new PurchaseController("Tiger", 10, "Complete all levels", GetBoolFromPlayerPrefs((25).ToString()));
        TaskBalls[11] = new PurchaseController("Tire", 10, "Complete all levels", GetBoolFromPlayerPrefs((26).ToString()));
        TaskBalls[12] = new PurchaseController("Triangle", 10, "Complete all levels", GetBoolFromPlayerPrefs((27).ToString()));
        TaskBalls[13] = new PurchaseController("Eye", 10, "Complete all levels", GetBoolFromPlayerPrefs((28).ToString()));
        TaskBalls[14] = new PurchaseController("Yin Yang", 10, "Complete all levels", GetBoolFromPlayerPrefs((29).ToString()));
    }

    /// <summary>
    /// Any click records the ball for buying, but only an open ball becomes the stored selection;
    /// getIsOpen and isOpen read the same field.
    /// </summary>
    public void OnPriceBallButtonClicked(int priceBallNumber)
    {
        G_ballNumber = priceBallNumber;
        if (PriceBalls[priceBallNumber].getIsOpen() == true)
        {
            SoundController.Instance.PlaySound("click");
            PlayerPrefs.SetInt("availableBallNumber", priceBallNumber);
            foreach (Image i in priceBallBorders)
            {
                i.gameObject.SetActive(false);
            }
            foreach (Image i in taskBallBorders)
            {
                i.gameObject.SetActive(false);
            }
            priceBallBorders[priceBallNumber].gameObject.SetActive(true);
        }
        else
        {
            SoundController.Instance.PlaySound("click2");
        }
        // Price balls show a price rather than a condition; the Purchase panel appears only while
        // the ball is locked.
        ConditionText.gameObject.SetActive(false);

        if (PriceBalls[priceBallNumber].isOpen)
        {
            Available.SetActive(true);
            Purchase.SetActive(false);
        }
        else
        {
            Purchase.SetActive(true);
            Available.SetActive(false);
        }
        BallNameText.text = PriceBalls[priceBallNumber].ballName;
        PriceText.text = PriceBalls[priceBallNumber].condition;
        
    }

    /// <summary>
    /// The task index is shifted by 15 so that G_ballNumber and the stored selection share the 0 to
    /// 29 scale with price balls.
    /// </summary>
    public void OnTaskBallsButtonClicked(int taskBallNumber)
    {
        G_ballNumber = taskBallNumber + (numberOfBalls/2);
        if (TaskBalls[taskBallNumber].getIsOpen() == true)
        {
            SoundController.Instance.PlaySound("click");
            PlayerPrefs.SetInt("availableBallNumber", taskBallNumber + (numberOfBalls / 2));

            foreach (Image i in priceBallBorders)
            {
                i.gameObject.SetActive(false);
            }
            foreach (Image i in taskBallBorders)
            {
                i.gameObject.SetActive(false);
            }
            taskBallBorders[taskBallNumber].gameObject.SetActive(true);
        }
        else
        {
            SoundController.Instance.PlaySound("click2");
        }
        // Task balls cannot be bought, so the Purchase panel is hidden; a locked ball shows its
        // condition instead.
        Purchase.SetActive(false);
        if (TaskBalls[taskBallNumber].isOpen)
        {
            Available.SetActive(true);
            ConditionText.gameObject.SetActive(false);
        }
        else
        {
            ConditionText.gameObject.SetActive(true);
            Available.SetActive(false);
        }
        BallNameText.text = TaskBalls[taskBallNumber].ballName;
        ConditionText.text = TaskBalls[taskBallNumber].condition;
    }

    /// <summary>
    /// Example: G_ballNumber 3 ("Clock", price "120") with balance 150 leaves 30, sets flag "3",
    /// removes cover 3 and selects the ball; with balance 100 the not-enough-money layer opens
    /// instead.
    /// </summary>
    public void OnBuyButtonClicked()
    {
        int price = int.Parse(PriceBalls[G_ballNumber].condition);
        
        if (PlayerPrefs.GetInt("PlayerBalance") >= price)
        {
            SoundController.Instance.PlaySound("purchase");
            ResetPlayerBalance(-price);
            SetBoolToPlayerPrefs(G_ballNumber.ToString(), true);
            PriceBalls[G_ballNumber].isOpen = true;
            UnknownImages[G_ballNumber].gameObject.SetActive(false);
            foreach (Image i in priceBallBorders)
            {
                i.gameObject.SetActive(false);
            }
            foreach (Image i in taskBallBorders)
            {
                i.gameObject.SetActive(false);
            }
            priceBallBorders[G_ballNumber].gameObject.SetActive(true);
            PlayerPrefs.SetInt("availableBallNumber", G_ballNumber);
            
            Available.SetActive(true);
            Purchase.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("PlayerBalance") < price)
        {
            SoundController.Instance.PlaySound("click");
            NotEnoughMoneyLayer.SetActive(true);
        }
        // Runs after either branch, so balance-based unlocks see the balance after spending.
        CheckForOpeningTaskBalls();

    }

    public void OnMoreClocksButtonClicked()
    {
        SoundController.Instance.PlaySound("click");
        NotEnoughMoneyLayer.SetActive(true);
    }

    public void NotEnoughMoney_OKButtonClicked()
    {
        NotEnoughMoneyLayer.SetActive(false);
    }

    /// <summary>
    /// Maps survival time to a clock bonus in 10-second tiers. Example: 34.5 s passes the 30 check
    /// and gets 4; exactly 10 s gets 2; under 10 s gets 1.
    /// </summary>
    public void SetDieBonus()
    {
        if (GameController.Instance.timeOfSurvival >= 50f)
        {
            bonus = 6;
        }
        else if (GameController.Instance.timeOfSurvival >= 40f)
        {
            bonus = 5;
        }
        else if (GameController.Instance.timeOfSurvival >= 30f)
        {
            bonus = 4;
        }
        else if (GameController.Instance.timeOfSurvival >= 20f)
        {
            bonus = 3;
        }
        else if (GameController.Instance.timeOfSurvival >= 10f)
        {
            bonus = 2;
        }
        else if (GameController.Instance.timeOfSurvival <= 10f)
        {
            bonus = 1;
        }

        if (bonus > 0)
        {
            Instance.DieBonus.text = "+" + bonus;
        }
        else if(bonus < 0)
        {
            Instance.DieBonus.text = bonus.ToString();
        }
        SoundController.Instance.PlaySound("levelBonus");
        // The balance is credited after the bonus text is set.
        ResetPlayerBalance(bonus);
    }

    public void SetWinBonus()
    {
        SoundController.Instance.PlaySound("levelBonus");
        ResetPlayerBalance(10);
    }

    /// <summary>
    /// Adds a signed change to the stored balance and rereads it, so the label always matches
    /// PlayerPrefs; negative values spend.
    /// </summary>
    public void ResetPlayerBalance(int variable)
    {
        PlayerPrefs.SetInt("PlayerBalance", PlayerPrefs.GetInt("PlayerBalance") + variable);
        PlayerBalanceText.text = PlayerPrefs.GetInt("PlayerBalance").ToString();
    }

    /// <summary>
    /// Each check only opens balls and never closes them, so calling it again is harmless. The
    /// balance checks compare the current balance, not the total collected. Flag 22 is not checked
    /// here; ProcessPurchase in IAPController sets it.
    /// </summary>
    public void CheckForOpeningTaskBalls()
    {
        if(level10Complited == true)
        {
            SetBoolToPlayerPrefs((15).ToString(), true);
            TaskBalls[0].isOpen = true;
            UnknownImages[15].gameObject.SetActive(false);
        }

        if(PlayerPrefs.GetInt("deths") >= 100)
        {
            SetBoolToPlayerPrefs((16).ToString(), true);
            TaskBalls[1].isOpen = true;
            UnknownImages[16].gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetInt("wins") >= 50)
        {
            SetBoolToPlayerPrefs((17).ToString(), true);
            TaskBalls[2].isOpen = true;
            UnknownImages[17].gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetInt("PlayerBalance") >= 100)
        {
            SetBoolToPlayerPrefs((18).ToString(), true);
            TaskBalls[3].isOpen = true;
            UnknownImages[18].gameObject.SetActive(false);
        }

        if (level20Complited == true)
        {
            SetBoolToPlayerPrefs((19).ToString(), true);
            TaskBalls[4].isOpen = true;
            UnknownImages[19].gameObject.SetActive(false);
        }

        // Unlocks TaskBalls[5] once price ball 7's flag is set.
        if (GetBoolFromPlayerPrefs(7.ToString()))
        {
            SetBoolToPlayerPrefs((20).ToString(), true);
            TaskBalls[5].isOpen = true;
            UnknownImages[20].gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetInt("PlayerBalance") >= 500)
        {
            SetBoolToPlayerPrefs((21).ToString(), true);
            TaskBalls[6].isOpen = true;
            UnknownImages[21].gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetInt("PlayerBalance") >= 1000)
        {
            SetBoolToPlayerPrefs((23).ToString(), true);
            TaskBalls[8].isOpen = true;
            UnknownImages[23].gameObject.SetActive(false);
        }

        if (allLevelsComplited == true)
        {
            // Example: i 24 maps to TaskBalls[9] and cover 24; the loop ends at TaskBalls[14], key
            // 29.
            for (int i = 24; i < numberOfBalls; i++)
            {
                SetBoolToPlayerPrefs(i.ToString(), true);
                TaskBalls[i - (numberOfBalls / 2)].isOpen = true;
                UnknownImages[i].gameObject.SetActive(false);
            }
        }

    }

    public string getBallName()
    {
        return ballName;
    }
    public float getSpeed()
    {
        return speed;
    }
    public int getSize()
    {
        return size;
    }
    public string getCondition()
    {
        return condition;
    }
    public bool getIsOpen()
    {
        return isOpen;
    }
    public void setIsOpen(bool value)
    {
        isOpen = value;
    }


    public static void SetBoolToPlayerPrefs(string name, bool booleanValue)
    {
        // Booleans are stored as 1 or 0 because PlayerPrefs has no bool type.
        PlayerPrefs.SetInt(name, booleanValue ? 1 : 0);
    }
    public static bool GetBoolFromPlayerPrefs(string name)
    {
        // Only a stored 1 counts as true; a missing key reads as 0 and gives false.
        if (PlayerPrefs.GetInt(name) == 1){
            return true;
        }
        else{
            return false;
        }
    }

    /// <summary>
    /// Every fifth call adds 99999 to the balance and resets the count.
    /// </summary>
    public void AddBalance()
    {
        secretCounter++;
        if(secretCounter >= 5)
        {
            ResetPlayerBalance(99999);
            secretCounter = 0;
        }
    }
}

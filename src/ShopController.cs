/*
 * Runs a shop with four tabs of items: cars, cranes, betons and tractors. Awake restores money,
 * equipped ids and owned flags from PlayerPrefs; the Change handlers move a preview index per tab;
 * each Buy handler equips an owned item or spends 600 to unlock and equip it, and Save writes all
 * state back. Update redraws the money label, the booster buttons and the open tab's price and
 * caption every frame. The Buy handlers test that caption for "PLAY", so they depend on Update
 * having run since the selection last changed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopController : MonoBehaviour {

    /// <summary>
    /// Coins, stored under the PlayerPrefs key "Score" and spent by the Buy methods.
    /// </summary>
    public int money;

    public GameObject menuShop;
    public GameObject levelMenu;

    public GameObject[] cars;
    public GameObject[] cranes;
    public GameObject[] betons;
    public GameObject[] tractors;
    /// <summary>
    /// One panel per tab, indexed by numShop together with carsWindows and upPanelButtons.
    /// </summary>
    public GameObject[] container;

    public GameObject[] carsWindows;
    public Button[] upPanelButtons;


    /// <summary>
    /// Owned flag per item; each array is indexed by the same selected id as its preview array, so
    /// the lengths must match.
    /// </summary>
    public bool[] boughtCars;
    public bool[] boughtCranes;
    public bool[] boughtBetons;
    public bool[] boughtTractors;

    /// <summary>
    /// Equipped item per category; these are what Save persists as carId, craneId and so on.
    /// </summary>
    public int carId;
    public int craneId;
    public int betonId;
    public int tractorId;

    /// <summary>
    /// Item currently shown in the preview; it differs from the equipped id until the player
    /// selects or buys it.
    /// </summary>
    public int selectedCarId;
    public int selectedСraneId;
    public int selectedBetonId;
    public int selectedTractorId;

    /// <summary>
    /// Open tab: 0 cars, 1 cranes, 2 betons, 3 tractors, matching the branches in Update.
    /// </summary>
    public int numShop;

    // кнопки в магазине

    public Text moneyText;

    public Text buyButtonCarText;
    public Text priceCarText;
    public Button buyCarButton;

    public Text buyCraneButtonText;
    public Text priceCraneText;
    public Button buyCraneButton;

    public Text buyBetonButtonText;
    public Text priceBetonText;
    public Button buyBetonButton;

    public Text buyTractorButtonText;
    public Text priceTractorText;
    public Button buyTractorButton;

    public Button btnBooster1;
    public Button btnBooster2;

    void Awake()
    {
        // Opens the first tab before any saved state is read.
        ChangeNumShop(0);

        money = PlayerPrefs.GetInt("Score", 0);

        // Preview starts on the equipped item; a missing key reads as 0.
        carId = selectedCarId = PlayerPrefs.GetInt("carId");
        craneId = selectedСraneId = PlayerPrefs.GetInt("craneId");
        betonId = selectedBetonId = PlayerPrefs.GetInt("betonId");
        tractorId = selectedTractorId = PlayerPrefs.GetInt("tractorId");

        for (int i = 0; i < boughtCars.Length; i++)
        {
            // Flags are stored as 0 or 1; an absent key reads 0, so the item counts as not owned.
            boughtCars[i] = (PlayerPrefs.GetInt("boughtCar" + i.ToString()) != 0) ? true : false;
        }

        for (int i = 0; i < boughtCranes.Length; i++)
        {
            boughtCranes[i] = (PlayerPrefs.GetInt("boughtCrane" + i.ToString()) != 0) ? true : false;
        }

        for (int i = 0; i < boughtBetons.Length; i++)
        {
            boughtBetons[i] = (PlayerPrefs.GetInt("boughtBeton" + i.ToString()) != 0) ? true : false;
        }
        
        for (int i = 0; i < boughtTractors.Length; i++)
        {
            boughtTractors[i] = (PlayerPrefs.GetInt("boughtTractor" + i.ToString()) != 0) ? true : false;
        }
        // Index 0 of every category is owned from the start; an empty array would throw here.
        boughtCars[0] = true; boughtCranes[0] = true; boughtBetons[0] = true; boughtTractors[0] = true;
    }
	// Use this for initialization
	void Start () {
    }

    /// <summary>
    /// Hides every window and panel, then shows only entry num and disables its header button so
    /// the open tab cannot be pressed again; a num outside any of the arrays throws partway
    /// through.
    /// </summary>
    public void ChangeNumShop(int num)
    {
        numShop = num;

        foreach (GameObject obj in carsWindows)
        {
            obj.SetActive(false);
        }
        carsWindows[num].SetActive(true);

        foreach (Button but in upPanelButtons)
        {
            but.interactable = true;
        }
        upPanelButtons[num].interactable = false;

        foreach (GameObject obj in container)
        {
            obj.SetActive(false);
        }
        container[numShop].SetActive(true);
    }

    public void ChangeCar (int side)
    {
        // Steps the index and wraps once: with 3 cars, index 2 plus 1 becomes 0 and 0 minus 1
        // becomes 2.
        selectedCarId += side;
        if (selectedCarId >= cars.Length) selectedCarId = 0;
        if (selectedCarId < 0) selectedCarId = cars.Length - 1;

        // Only the selected preview stays active.
        foreach (GameObject g in cars)
        {
            g.SetActive(false);
        }

        cars[selectedCarId].SetActive(true);
    }

    public void ChangeCrane(int side)
    {
        // Same wrap and show steps as ChangeCar, over the crane previews.
        selectedСraneId += side;
        if (selectedСraneId >= cranes.Length) selectedСraneId = 0;
        if (selectedСraneId < 0) selectedСraneId = cranes.Length - 1;

        foreach (GameObject g in cranes)
        {
            g.SetActive(false);
        }

        cranes[selectedСraneId].SetActive(true);
    }

    public void ChangeBeton(int side)
    {
        selectedBetonId += side;
        if (selectedBetonId >= betons.Length) selectedBetonId = 0;
        if (selectedBetonId < 0) selectedBetonId = betons.Length - 1;

        foreach (GameObject g in betons)
        {
            g.SetActive(false);
        }

        betons[selectedBetonId].SetActive(true);
    }

    public void ChangeTractor(int side)
    {
        selectedTractorId += side;
        if (selectedTractorId >= tractors.Length) selectedTractorId = 0;
        if (selectedTractorId < 0) selectedTractorId = tractors.Length - 1;

        foreach (GameObject g in tractors)
        {
            g.SetActive(false);
        }

        tractors[selectedTractorId].SetActive(true);
    }
    
    public void BuyCar()
    {

        // PLAY means the previewed car is already equipped, so the shop closes and the level menu
        // opens; the method still goes on and re-saves the equipped id.
        if (buyButtonCarText.text == "PLAY" )
        {
            menuShop.SetActive(false);
            levelMenu.SetActive(true);
        }

        // Owned: equip it without charging.
        if (boughtCars[selectedCarId])
        {
            carId = selectedCarId;
            Save();
        }
        else
        {
            // Not owned: a flat 600 unlocks and equips it, e.g. 650 coins leave 50; with fewer
            // than 600 coins nothing changes.
            if (money >= 600)
            {
                GBNHZshow.Instance.Show("buyitem");

                boughtCars[selectedCarId] = true;
                money -= 600;
                carId = selectedCarId;

                Save();
                // The event value is only the item index, so indexes from different tabs are
                // reported under the same key.
                LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Item ",selectedCarId.ToString());
            }
        }
    }
    
    public void BuyCrane()
    {

        // Same PLAY, equip and 600-coin purchase flow as BuyCar, for cranes.
        if (buyCraneButtonText.text == "PLAY")
        {
            menuShop.SetActive(false);
            levelMenu.SetActive(true);
        }

        if (boughtCranes[selectedСraneId])
        {
            craneId = selectedСraneId;
            Save();
        }
        else
        {
            if (money >= 600)
            {
                GBNHZshow.Instance.Show("buyitem");

                boughtCranes[selectedСraneId] = true;
                money -= 600;
                craneId = selectedСraneId;

                Save();

                LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Item ", selectedСraneId.ToString());
            }
        }

    }
    
    public void BuyBeton()
    {
        // Same flow as BuyCar, for betons.
        if (buyBetonButtonText.text == "PLAY")
        {
            menuShop.SetActive(false);
            levelMenu.SetActive(true);
        }

        if (boughtBetons[selectedBetonId])
        {
            betonId = selectedBetonId;
            Save();
        }
        else
        {
            if (money >= 600)
            {
                GBNHZshow.Instance.Show("buyitem");

                boughtBetons[selectedBetonId] = true;
                money -= 600;
                betonId = selectedBetonId;

                Save();
                LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Item ", selectedBetonId.ToString());
            }
        }

    }

    public void BuyTractor()
    {

        // Same flow as BuyCar, for tractors.
        if (buyTractorButtonText.text == "PLAY")
        {
            menuShop.SetActive(false);
            levelMenu.SetActive(true);
        }

        if (boughtTractors[selectedTractorId])
        {
            tractorId = selectedTractorId;
            Save();
        }
        else
        {
            if (money >= 600)
            {
                GBNHZshow.Instance.Show("buyitem");

                boughtTractors[selectedTractorId] = true;
                money -= 600;
                tractorId = selectedTractorId;

                Save();
                LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Item ", selectedTractorId.ToString());
            }
        }
    }

    /// <summary>
    /// Writes money, equipped ids and every owned flag, then calls PlayerPrefs.Save so the values
    /// are flushed to disk at once.
    /// </summary>
    public void Save()
    {
        PlayerPrefs.SetInt("Score", money);

        PlayerPrefs.SetInt("carId", carId);
        PlayerPrefs.SetInt("craneId", craneId);
        PlayerPrefs.SetInt("betonId", betonId);
        PlayerPrefs.SetInt("tractorId", tractorId);

        // numCar receives the equipped car id as a second key.
        PlayerPrefs.SetInt("numCar", carId);

        for (int i = 0; i < boughtCars.Length; i++)
        {
            PlayerPrefs.SetInt("boughtCar" + i.ToString(), (!boughtCars[i]) ? 0 : 1);            
        }

        for (int i = 0; i < boughtCranes.Length; i++)
        {
            PlayerPrefs.SetInt("boughtCrane" + i.ToString(), (!boughtCranes[i]) ? 0 : 1);            
        }

        for (int i = 0; i < boughtBetons.Length; i++)
        {
            PlayerPrefs.SetInt("boughtBeton" + i.ToString(), (!boughtBetons[i]) ? 0 : 1);
        }

        for (int i = 0; i < boughtTractors.Length; i++)
        {
            PlayerPrefs.SetInt("boughtTractor" + i.ToString(), (!boughtTractors[i]) ? 0 : 1);
        }


        PlayerPrefs.Save();
    }

    /// <summary>
    /// n 0 buys booster1 for 100 coins and n 1 buys booster2 for 1000, each only while its flag is
    /// still 0 and the coins suffice; Save then runs whether or not anything was bought, which also
    /// flushes the booster flag.
    /// </summary>
    public void BuyBooster(int n)
    {
        if (n == 0)
        {
            if (PlayerPrefs.GetInt("booster1", 0) == 0 && money >= 100)
            {
                money -= 100;
                GBNHZshow.Instance.Show("buyitem");
                PlayerPrefs.SetInt("booster1", 1);
                btnBooster1.interactable = true;


            }
        }
        else if (n == 1)
        {
            if (PlayerPrefs.GetInt("booster2", 0) == 0 && money >= 1000)
            {
                money -= 1000;
                GBNHZshow.Instance.Show("buyitem");
                PlayerPrefs.SetInt("booster2", 1);
                btnBooster2.interactable = true;

            }
        }
        Save();
        
    }

    /// <summary>
    /// Re-reads only money from PlayerPrefs; ids and owned flags keep their current values.
    /// </summary>
    public void Load()
    {
        money = PlayerPrefs.GetInt("Score", 0);
    }

    // Update is called once per frame
    void Update () {


        // Booster buttons follow the saved flags every frame: disabled once a booster is bought,
        // which overrides the value BuyBooster assigned.
        if (PlayerPrefs.GetInt("booster1", 0) == 1)
        {
            btnBooster1.interactable = false;
        }
        else
        {
            btnBooster1.interactable = true;
        }

        if (PlayerPrefs.GetInt("booster2", 0) == 1)
        {
            btnBooster2.interactable = false;
        }
        else
        {
            btnBooster2.interactable = true;
        }

        moneyText.text = money.ToString();

        // Only the open tab is refreshed, so another tab's caption and price keep their last
        // values until it is opened.
        if (numShop == 0)
        {
            if (boughtCars[selectedCarId])
            {
                // Owned: the price holder, the parent of the price text, is hidden and the caption
                // is PLAY if equipped or SELECT otherwise.
                priceCarText.transform.parent.gameObject.SetActive(false);

                if (carId == selectedCarId)
                {
                    buyButtonCarText.text = "PLAY";
                }
                else
                {
                    buyButtonCarText.text = "SELECT";
                }
            }
            else
            {
                priceCarText.transform.parent.gameObject.SetActive(true);
                // Not owned: price 600 and BUY are shown and the button is enabled even with too
                // few coins, in which case BuyCar changes nothing.
                priceCarText.text = 600.ToString();
                buyCarButton.interactable = true;
                
                buyButtonCarText.text = "BUY";

            }
        }
        else if (numShop == 1)
        {
            // Same caption rules as the car tab.
            if (boughtCranes[selectedСraneId])
            {
                priceCraneText.transform.parent.gameObject.SetActive(false);

                if (craneId == selectedСraneId)
                {
                    buyCraneButtonText.text = "PLAY";
                }
                else
                {
                    buyCraneButtonText.text = "SELECT";
                }
            }
            else
            {
                priceCraneText.transform.parent.gameObject.SetActive(true);
                priceCraneText.text = 600.ToString();
                buyCraneButton.interactable = true;

                buyCraneButtonText.text = "BUY";

            }
        }
        else if (numShop == 2)
        {
            // Same caption rules for betons.
            if (boughtBetons[selectedBetonId])
            {
                priceBetonText.transform.parent.gameObject.SetActive(false);

                if (betonId == selectedBetonId)
                {
                    buyBetonButtonText.text = "PLAY";
                }
                else
                {
                    buyBetonButtonText.text = "SELECT";
                }
            }
            else
            {
                priceBetonText.transform.parent.gameObject.SetActive(true);
                priceBetonText.text = 600.ToString();
                buyBetonButton.interactable = true;

                buyBetonButtonText.text = "BUY";
            }
        }
        else if (numShop == 3)
        {
            // Same caption rules for tractors.
            if (boughtTractors[selectedTractorId])
            {
                priceTractorText.transform.parent.gameObject.SetActive(false);

                if (tractorId == selectedTractorId)
                {
                    buyTractorButtonText.text = "PLAY";
                }
                else
                {
                    buyTractorButtonText.text = "SELECT";
                }
            }
            else
            {
                priceTractorText.transform.parent.gameObject.SetActive(true);
                priceTractorText.text = 600.ToString();
                buyTractorButton.interactable = true;

                buyTractorButtonText.text = "BUY";
            }
        }
    }




}

/*
 * Runs the gun shop screen. Start finds GameDataReader and GameController, gives every gun sprite
 * a "_status" key of "unpurchased" if it has none, seeds each equipped-gun name key with "NAN" if
 * missing, and shows the MP5 rifle. getDataForGun finds a gun by category and name in
 * GunData.AllGuns and fills the name, price, price icon, stat bars, picture and buy button sprite.
 * buyGun acts on the state that getDataForGun left in TypeOfGun, Name, priceType and the price
 * label. It buys an unpurchased gun with cash or gold through GameController, or equips a
 * purchased one by storing its name under Sniper_CurrentGunName or Rifle_CurrentGunName.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GunStore : MonoBehaviour
{

    //declarating the other scripts
    public AudioClip clicksound;
    /// <summary>
    /// Overwritten in Start by FindObjectOfType, so any Inspector value is replaced.
    /// </summary>
    public GameDataReader GunData;

    [Space(10)] [Header("\tUI")]
    public Text CurrentGunName;

    public Text CurrentGunPrice;
    public Image priceIcon;
    public Sprite cashIcon, goldIcon;

    public Button buyBtn;
    public Sprite buySprite, equipSprite, equippedSprite;
    public GameObject RifleContent, SniperContent;

    //calling the game controller

    public GameController GC;

    //declaring the strings
    public String priceType;
    /// <summary>
    /// Price text copied from the gun data; buyGun parses CurrentGunPrice.text instead of this
    /// field.
    /// </summary>
    public String priceOfGun;

    public String Name;
    /// <summary>
    /// Category of the shown gun: "Sniper" selects SniperSprites and the sniper equip key, and any
    /// other value selects the rifle ones.
    /// </summary>
    public string TypeOfGun;

    [Space(10)]
    [Header("\tUI Values")]
    public Image rangeBar;

    public Image clipBar;
    public Image accuracyBar;
    public Image damageBar;

    public Image GunImg;

    /// <summary>
    /// Sprite names double as gun names: they must match entries in GunData and form the prefix of
    /// each "_status" key.
    /// </summary>
    public Sprite[] SniperSprites, RifleSprites;
    public Sprite selected, unselected;

    public Button RifleGuns, SniperGuns;

    /// <summary>
    /// Needs an AudioSource on this object; plays only when the "Sounds" preference is "True".
    /// </summary>
    public void sounds()
    {
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            GetComponent<AudioSource>().PlayOneShot(clicksound);
        }
    }

    // Use this for initialization
    void Start()
    {
        GunData = FindObjectOfType<GameDataReader>();
        GC = FindObjectOfType<GameController>();

        // Every gun without a stored status starts "unpurchased".
        foreach (Sprite item in RifleSprites.Concat(SniperSprites))
        {
            if (!PlayerPrefs.HasKey(item.name + "_status"))
            {
                PlayerPrefs.SetString(item.name + "_status", "unpurchased");
            }
        }

        // Until something is equipped, the equipped checks in getDataForGun and buyGun compare gun
        // names against this seeded string.
        if (!PlayerPrefs.HasKey("Sniper_CurrentGunName"))
        {
            PlayerPrefs.SetString("Sniper_CurrentGunName", "NAN");
        }

        if (!PlayerPrefs.HasKey("Rifle_CurrentGunName"))
        {
            PlayerPrefs.SetString("Rifle_CurrentGunName", "NAN");
        }



        // Opens the shop on the MP5 rifle.
        getDataForGun("Rifle", "MP5");
    }

    /// <summary>
    /// Any type other than "Rifle" is ignored. Opening rifles shows the MP5 and keeps the equipped
    /// rifle.
    /// </summary>
    public void openGunType(string gunType)
    {
        if (gunType.Equals("Rifle"))
        {
            PlayerPrefs.SetString("CurrentGunType", "Rifle");
            openGunName("MP5");
        }
    }

    /// <summary>
    /// Accepts only names found in RifleSprites; an unknown name leaves the display as it was.
    /// </summary>
    public void openGunName(string gunName)
    {
        foreach (Sprite item in RifleSprites)
        {
            if (item.name == gunName)
            {
                getDataForGun("Rifle", gunName);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void getDataForGun(string gunType, string gunName)
    {
        // TypeOfGun and Name are set before the search, so when no gun matches they change while
        // the labels, price and priceType still show the previous gun.
        TypeOfGun = gunType;
        Name = gunName;
        for (int i = 0; i < GunData.AllGuns.Count; i++)
        {
            if (GunData.AllGuns[i].Name.Equals(gunType))
            {
                for (int j = 0; j < GunData.AllGuns[i].listOfGuns.Count; j++)
                {
                    if (GunData.AllGuns[i].listOfGuns[j].Name.Equals(gunName))
                    {
                        CurrentGunName.text = GunData.AllGuns[i].listOfGuns[j].Name;
                        CurrentGunPrice.text = GunData.AllGuns[i].listOfGuns[j].Price.ToString();
                        priceOfGun = GunData.AllGuns[i].listOfGuns[j].Price.ToString();

                        // A price type other than "cash" or "gold" keeps the previous icon, though
                        // priceType is still stored, and buyGun then does nothing for that gun.
                        if (GunData.AllGuns[i].listOfGuns[j].PriceType.Equals("cash"))
                        {
                            priceIcon.sprite = cashIcon;
                        }
                        else if (GunData.AllGuns[i].listOfGuns[j].PriceType.Equals("gold"))
                        {
                            priceIcon.sprite = goldIcon;
                        }
                        priceType = GunData.AllGuns[i].listOfGuns[j].PriceType;

                        // Stats are read on a 0-100 scale, so a Range of 75 fills 0.75 of its bar.
                        // Unity clamps fillAmount, so values above 100 show a full bar.
                        rangeBar.fillAmount = (float)GunData.AllGuns[i].listOfGuns[j].Range / 100;
                        clipBar.fillAmount = (float)GunData.AllGuns[i].listOfGuns[j].Clip / 100;
                        damageBar.fillAmount = (float)GunData.AllGuns[i].listOfGuns[j].Damage / 100;
                        accuracyBar.fillAmount = (float)GunData.AllGuns[i].listOfGuns[j].Accuracy / 100;

                        // Only "Sniper" uses the sniper sprites and key; every other type falls to
                        // the rifle branch.
                        if (TypeOfGun.Equals("Sniper"))
                        {
                            foreach (Sprite item in SniperSprites)
                            {
                                if (item.name == Name)
                                {
                                    GunImg.sprite = item;
                                    // Button state: unpurchased shows buy, and a gun whose name
                                    // equals the stored equipped name shows equipped. Any other
                                    // status, "purchased" or "equiped", shows equip.
                                    if (PlayerPrefs.GetString(item.name + "_status") == "unpurchased")
                                    {
                                        buyBtn.GetComponent<Image>().sprite = buySprite;
                                    }
                                    else if (PlayerPrefs.GetString("Sniper_CurrentGunName") == CurrentGunName.text)
                                    {
                                        buyBtn.GetComponent<Image>().sprite = equippedSprite;
                                    }
                                    else
                                    {
                                        buyBtn.GetComponent<Image>().sprite = equipSprite;
                                    }
                                }
                            }
                        }
                        else
                        {
                            foreach (Sprite item in RifleSprites)
                            {
                                if (item.name == Name)
                                {
                                    GunImg.sprite = item;
                                    if (PlayerPrefs.GetString(item.name + "_status") == "unpurchased")
                                    {
                                        buyBtn.GetComponent<Image>().sprite = buySprite;
                                    }
                                    else if (PlayerPrefs.GetString("Rifle_CurrentGunName") == CurrentGunName.text)
                                    {
                                        buyBtn.GetComponent<Image>().sprite = equippedSprite;
                                    }
                                    else
                                    {
                                        buyBtn.GetComponent<Image>().sprite = equipSprite;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Acts on the gun last shown by getDataForGun. For an unpurchased gun it charges the price by
    /// priceType and, on success, marks it "purchased" without equipping it, so a second press
    /// equips it; a failed charge shows an insufficient-funds popup. For an owned gun it either
    /// reports it already equipped or equips it.
    /// </summary>
    public void buyGun()
    {
        print("buy gun name" + TypeOfGun);

        if (TypeOfGun.Equals("Sniper"))
        {
            // Name and CurrentGunName.text both come from the same gun when getDataForGun found a
            // match.
            if (PlayerPrefs.GetString(Name + "_status") == "unpurchased")
            {
                if (priceType.Equals("cash"))
                {
                    // The price is parsed back from the label, which holds the Price value written
                    // by getDataForGun.
                    if (GC.buyFromCash(int.Parse(CurrentGunPrice.text)))
                    {
                        GameObject popup = Instantiate(GC.popup);
                        popup.GetComponent<PopUp>().setPopUp("Congratulations!", "You have successfully purchased\n" + CurrentGunName.text, "OK", "ok");
                        popup.transform.SetParent(GC.gameObject.transform, false);
                        PlayerPrefs.SetString(CurrentGunName.text + "_status", "purchased");
                        // Also marks "Sniper_Gun" as "Unlocked" once any sniper is bought.
                        PlayerPrefs.SetString(TypeOfGun + "_Gun", "Unlocked");
                        buyBtn.GetComponent<Image>().sprite = equipSprite;
                    }
                    else
                    {
                        GameObject popup = Instantiate(GC.popup);
                        popup.name = "NotEnoughCash";
                        popup.GetComponent<PopUp>().setPopUp("Insufficient Cash", "Get contracts and earn more cash", "OK", "ok");
                        popup.transform.SetParent(GC.gameObject.transform, false);
                        buyBtn.GetComponent<Image>().sprite = buySprite;
                    }
                }
                else if (priceType.Equals("gold"))
                {
                    if (GC.buyFromGold(int.Parse(CurrentGunPrice.text)))
                    {
                        GameObject popup = Instantiate(GC.popup);
                        popup.GetComponent<PopUp>().setPopUp("Congratulations!", "You have successfully purchased\n" + CurrentGunName.text, "OK", "ok");
                        popup.transform.SetParent(GC.gameObject.transform, false);
                        PlayerPrefs.SetString(CurrentGunName.text + "_status", "purchased");
                        buyBtn.GetComponent<Image>().sprite = equipSprite;
                        PlayerPrefs.SetString(TypeOfGun + "_Gun", "Unlocked");
                    }
                    else
                    {
                        GameObject popup = Instantiate(GC.popup);
                        popup.name = "NotEnoughGold";
                        popup.GetComponent<PopUp>().setPopUp("Insufficient Gold", "Get contracts and earn more cash", "OK", "ok");
                        popup.transform.SetParent(GC.gameObject.transform, false);
                        buyBtn.GetComponent<Image>().sprite = buySprite;
                    }
                }
            }
            else
            {
                if (PlayerPrefs.GetString("Sniper_CurrentGunName") == CurrentGunName.text)
                {
                    GameObject popup = Instantiate(GC.popup);
                    popup.name = "equiped";
                    popup.GetComponent<PopUp>().setPopUp("Already Equiped", CurrentGunName.text + " is already equiped", "OK", "ok");
                    popup.transform.SetParent(GC.gameObject.transform, false);
                    buyBtn.GetComponent<Image>().sprite = equippedSprite;
                }
                else
                {
                    // The newly equipped gun gets status "equiped", but the one it replaces keeps
                    // its status; which sniper is equipped is decided only by
                    // Sniper_CurrentGunName.
                    PlayerPrefs.SetString(CurrentGunName.text + "_status", "equiped");
                    buyBtn.GetComponent<Image>().sprite = equippedSprite;
                    PlayerPrefs.SetString("Sniper_CurrentGunName", CurrentGunName.text);
                }

            }
        }
        else if (TypeOfGun.Equals("Rifle"))
        {
            // The rifle branch mirrors the sniper branch, using the Rifle_ keys and "Rifle_Gun".
            if (PlayerPrefs.GetString(Name + "_status") == "unpurchased")
            {
                if (priceType.Equals("cash"))
                {
                    if (GC.buyFromCash(int.Parse(CurrentGunPrice.text)))
                    {
                        GameObject popup = Instantiate(GC.popup);
                        popup.GetComponent<PopUp>().setPopUp("Congratulations!", "You have successfully purchased\n" + CurrentGunName.text, "OK", "ok");
                        popup.transform.SetParent(GC.gameObject.transform, false);
                        PlayerPrefs.SetString(CurrentGunName.text + "_status", "purchased");
                        PlayerPrefs.SetString(TypeOfGun + "_Gun", "Unlocked");
                        buyBtn.GetComponent<Image>().sprite = equipSprite;
                    }
                    else
                    {
                        GameObject popup = Instantiate(GC.popup);
                        popup.name = "NotEnoughCash";
                        popup.GetComponent<PopUp>().setPopUp("Insufficient Cash", "Get contracts and earn more cash", "OK", "ok");
                        popup.transform.SetParent(GC.gameObject.transform, false);
                        buyBtn.GetComponent<Image>().sprite = buySprite;
                    }
                }
                else if (priceType.Equals("gold"))
                {
                    if (GC.buyFromGold(int.Parse(CurrentGunPrice.text)))
                    {
                        GameObject popup = Instantiate(GC.popup);
                        popup.GetComponent<PopUp>().setPopUp("Congratulations!", "You have successfully purchased\n" + CurrentGunName.text, "OK", "ok");
                        popup.transform.SetParent(GC.gameObject.transform, false);
                        PlayerPrefs.SetString(CurrentGunName.text + "_status", "purchased");
                        buyBtn.GetComponent<Image>().sprite = equipSprite;
                        PlayerPrefs.SetString(TypeOfGun + "_Gun", "Unlocked");
                    }
                    else
                    {
                        GameObject popup = Instantiate(GC.popup);
                        popup.name = "NotEnoughGold";
                        popup.GetComponent<PopUp>().setPopUp("Insufficient Gold", "Get contracts and earn more cash", "OK", "ok");
                        popup.transform.SetParent(GC.gameObject.transform, false);
                        buyBtn.GetComponent<Image>().sprite = buySprite;
                    }
                }
            }
            else
            {
                if (PlayerPrefs.GetString("Rifle_CurrentGunName") == CurrentGunName.text)
                {
                    GameObject popup = Instantiate(GC.popup);
                    popup.name = "NotEnoughGold";
                    popup.GetComponent<PopUp>().setPopUp("Already Equiped", CurrentGunName.text + " is already equiped", "OK", "ok");
                    popup.transform.SetParent(GC.gameObject.transform, false);
                    buyBtn.GetComponent<Image>().sprite = equippedSprite;
                }
                else
                {
                    PlayerPrefs.SetString(CurrentGunName.text + "_status", "equiped");
                    buyBtn.GetComponent<Image>().sprite = equippedSprite;
                    // Equipping stores the name as the rifle in use; the previously equipped
                    // rifle's status is left unchanged.
                    PlayerPrefs.SetString("Rifle_CurrentGunName", CurrentGunName.text);
                }
            }
        }
    }
}

/*
 * Runs the character shop: ownership is a PlayerPrefs int keyed by each entry's object name, 1
 * meaning owned, and each entry shows its select or buy button from it. Clikbuy fills the buy
 * panel from the clicked entry, reading the price from its buy label, and keeps the name and price
 * in fields that buydone then uses to mark the character owned and take the coins. pl1 is marked
 * owned on every Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class systemScore : MonoBehaviour
{
    public GameObject Listcaractre;
    public GameObject panelBuy;
    public Sprite disabledbt;
    public Sprite normalSprite;

    int AmoutPlayer;
    int price;
    Text Amount;
    public Text Amount1;
    public Text Amount2;
    string Nameca;
    // Start is called before the first frame update
    void Start()
    {
        PlayerPrefs.SetInt("pl1", 1);
        loadcaracterestatut(Listcaractre);
    }

    /// <summary>
    /// Unowned entries (value 0, which is also the result when the key was never set) show buy; all
    /// others show select.
    /// </summary>
    void loadcaracterestatut(GameObject Listcaractre)
    {
        foreach (Transform ca in Listcaractre.transform)
        {
            GameObject selct = ca.Find("select").gameObject;
            GameObject buy = ca.Find("buy").gameObject;
            if (PlayerPrefs.GetInt(ca.name) == 0)
            {
                selct.SetActive(false);
                buy.SetActive(true);
            }
            else
            {
                selct.SetActive(true);
                buy.SetActive(false);
            }
        }
    }

    public void Clikbuy(GameObject BuyObject)
    {
        AmoutPlayer = PlayerPrefs.GetInt("AmoutPlayer");
       RawImage preview = panelBuy.transform.Find("img").Find("ca").GetComponent<RawImage>();
        Text msg = panelBuy.transform.Find("yes").Find("Text").GetComponent<Text>();
        Button bt_yes = panelBuy.transform.Find("yes").GetComponent<Button>();
        Amount = panelBuy.transform.Find("montant").GetComponent<Text>();

        // The preview comes from the entry's child that shares its name.
        preview.texture = BuyObject.transform.Find(BuyObject.name).GetComponent<RawImage>().texture;
        msg.text = BuyObject.transform.Find("buy").Find("Text").GetComponent<Text>().text;
        Amount.text = "Solde: " + AmoutPlayer;
        // The price is the integer text of the buy label.
        price = int.Parse(msg.text);
        Nameca = BuyObject.name;

        // Too few coins disables the yes button: a balance of 30 against a price of 50 greys it
        // out.
        if (AmoutPlayer < price)
        {
            bt_yes.enabled = false;
            bt_yes.GetComponent<Image>().sprite = disabledbt;
            msg.color = Color.grey;
        }
        else
        {
            bt_yes.enabled = true;
            bt_yes.GetComponent<Image>().sprite = normalSprite;
            msg.color = Color.white;
        }

        panelBuy.SetActive(true);
    }

    /// <summary>
    /// Must follow Clikbuy, which sets Nameca, price and Amount; the new balance goes to the
    /// panel and to both other balance labels.
    /// </summary>
    public void buydone()
    {
        PlayerPrefs.SetInt(Nameca, 1);
        AmoutPlayer -= price;
        PlayerPrefs.SetInt("AmoutPlayer", AmoutPlayer);
        loadcaracterestatut(Listcaractre);
        panelBuy.SetActive(false);
        Amount.text = "Solde: " + AmoutPlayer;
        Amount1.text = "Solde: " + AmoutPlayer ;
        Amount2.text = "Solde: " + AmoutPlayer;
    }

    public void cancel()
    {
        panelBuy.SetActive(false);
    }
}

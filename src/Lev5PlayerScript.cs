using UnityEngine;
using System;
using System.Collections;
using System.Linq;

/// <summary>
/// Player sprite for one side of the screen: tracks lives, where 1 means no shield and each extra
/// life is a shield layer, and handles temporary immunity.
/// </summary>
public class Lev5PlayerScript : MonoBehaviour
{
    public Sprite[] Characters;
    public Sprite SpriteDefault;
    public Sprite SpriteWithShield;
    public Sprite SpriteFrozen;
    public Sprite SpriteDrunk;

    public GameObject ShieldSprite;
    public GameObject ShieldSpriteNumber;

    public ParticleSystem ParticleObject;

    // variabili dichiarate per abilitare/disabilitare il controllo del palyer
    public string ScreenSize = "L";
    public string ScreenPos = "R";

    /// <summary>
    /// Starts at 1, so the shield stays hidden until Add_Life raises the count.
    /// </summary>
    private int CurrentPlayerLifes = 1;
    private bool BlockMovements;
    private SpriteRenderer myRenderer;
    private BoxCollider2D collider;
    private Sprite[] ShieldNumberSprites;

    void Awake()
    {
        // Set up iTween on this object early so the tween in onPlayerAnimationEnd has it ready.
        iTween.Init(this.gameObject);

        ShieldNumberSprites = Resources.LoadAll<Sprite>("Themes/Cartoon/text_numbers");
    }

    void Start()
    {
        this.myRenderer = this.gameObject.GetComponent<SpriteRenderer>();
        this.collider = this.gameObject.GetComponent<BoxCollider2D>();
        // Range 1 to 7 with an exclusive top as cast here, so the particle material number is 1 to
        // 6.
        int particleNumber = (int)RandomFromDistribution.RandomRangeLinear(1, 7, 0);
        this.ParticleObject.GetComponent<Renderer>().material = Resources.Load<Material>("Themes/Cartoon/2round_particle" + particleNumber);

        this.SetSprite_Default();
    }

    public void SetCurrentPlayer(string PlayerName)
    {
        // The name must be "Cartoon_Player" followed by a 1-based number; other text makes
        // int.Parse throw, and 0 or a number above the array length goes out of range.
        int index = int.Parse(PlayerName.Replace("Cartoon_Player", String.Empty));

        Sprite _Element = this.Characters[index - 1];
        // All four state sprites use the chosen character, so state shows only through tint color.
        if (_Element != null)
        {
            SpriteDefault = _Element;
            SpriteWithShield = _Element;
            SpriteFrozen = _Element;
            SpriteDrunk = _Element;
        }
        else
        {
            Debug.Log("NO PLAYER Sprite Found for " + PlayerName);
        }
    }

    /// <summary>
    /// Triggered by Lev5LevelManager, this method will disable player movements if called
    /// </summary>
    public void DisablePlayerMovements()
    {
        this.BlockMovements = true;
    }
    /// <summary>
    /// Triggered by Lev5LevelManager, this method will enable player movements if called
    /// </summary>
    public void EnablePlayerMovements()
    {
        this.BlockMovements = false;
    }

    /// <summary>
    /// This method disables the player's collider and makes the player blink for a while
    /// </summary>
    public void SetImmune()
    {
        // With the collider off nothing can hit the player until Blink turns it back on.
        this.collider.enabled = false;
        StartCoroutine(Blink(5f));
    }

    /// <summary>
    /// This method blinks the player as long as it's passed as the value of waitTime.
    /// After the blinking we set the collider back on
    /// </summary>
    /// <param name="waitTime"></param>
    /// <returns></returns>
    private IEnumerator Blink(float waitTime)
    {
        // Each cycle takes 0.8 s and the loop checks the time only at the start, so 5 s gives 7
        // cycles, about 5.6 s, and the collider returns after that.
        var endTime = Time.time + waitTime;

        while (Time.time < endTime)
        {
            this.myRenderer.color = new Color(1, 1, 1, 0.5f);
            yield return new WaitForSeconds(.4f);
            this.myRenderer.color = new Color(1, 1, 1, 1);
            yield return new WaitForSeconds(.4f);
        }

        this.collider.enabled = true;
    }

    /// <summary>
    /// This method checks if the player can move or not.
    /// It returns False while the player movements are disabled
    /// </summary>
    /// <returns></returns>
    public bool CanPlayerMove()
    {
        return !this.BlockMovements;
    }

    /// <summary>
    /// Set player's sprite back to default with no ice or drunk effect
    /// </summary>
    public void SetSprite_Default()
    {
        // The shield shows only when more than one life is left.
        this.ShieldSprite.SetActive(this.CurrentPlayerLifes > 1? true : false);
        this.myRenderer.color = Lev5UtilityScript.ConvertColor(255, 255, 255, 255);
        this.myRenderer.sprite = SpriteDefault;
    }

    public void SetSprite_Drunk()
    {
        Debug.Log("CurrentPlayerLifes=" + this.CurrentPlayerLifes);
        this.ShieldSprite.SetActive(this.CurrentPlayerLifes > 1 ? true : false);
        this.myRenderer.color = Lev5UtilityScript.ConvertColor(154, 252, 103, 255);
    }

    public void SetSprite_Shield()
    {
        this.myRenderer.color = Lev5UtilityScript.ConvertColor(255, 255, 255, 255);

        Sprite lifeReminder;
        // The number shown is the extra lives, lives minus 1; for example 4 lives show "text_3".
        // Above 10 lives "text_11" is used, and a missing name gives a null sprite.
        if (this.CurrentPlayerLifes <= 10)
        {
            lifeReminder = ShieldNumberSprites.Where(t => t.name == "text_" + (this.CurrentPlayerLifes - 1)).SingleOrDefault();
        }
        else
        {
            lifeReminder = ShieldNumberSprites.Where(t => t.name == "text_11").SingleOrDefault();    // caso >10 vite
        }
        this.ShieldSpriteNumber.GetComponent<SpriteRenderer>().sprite = lifeReminder;
        this.ShieldSprite.SetActive(true);
    }

    public void SetSprite_Frozen()
    {
        this.myRenderer.color = Lev5UtilityScript.ConvertColor(61, 125, 171, 255);
        this.myRenderer.sprite = SpriteFrozen;
    }

    /// <summary>
    /// Add this amount of lives to the player lives
    /// </summary>
    public void Add_Life(int LifeNumber)
    {
        this.CurrentPlayerLifes = this.CurrentPlayerLifes + LifeNumber;
        Debug.Log("Add_Life:" + this.CurrentPlayerLifes + " (" + this.ScreenSize + ")");
    }

    public int Get_Life()
    {
        return this.CurrentPlayerLifes;
    }

    /// <summary>
    /// Remove this amount of lives from the player lives
    /// </summary>
    public void Remove_Life(int LifeNumber)
    {
        // No lower limit is enforced here; the count can drop to 0 or below.
        this.CurrentPlayerLifes = this.CurrentPlayerLifes - LifeNumber;
        Debug.Log("Remove_Life:" + CurrentPlayerLifes + " (" + this.ScreenSize + "/" + this.ScreenPos + ")");

        // Only exactly 1 hides the shield; any other count, 0 or below included, takes the shield
        // path.
        if (CurrentPlayerLifes == 1)
        {
            this.SetSprite_Default();
        }
        else
        {
            this.SetSprite_Shield();
        }
    }

    private void onPlayerAnimationEnd()
    {
        iTween.RotateTo(this.gameObject, iTween.Hash("z", 0, "easeType", "spring", "time", 0.1f));
    }
}

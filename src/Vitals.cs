/*
 * Holds the player's vitals and money as static values, loads them from SO_Player in Start, then
 * each frame advances them and draws them on the sliders. UpdateVitalValues starts one coroutine
 * per vital; each runs its body at once and ends at its first yield, so every call is one frame's
 * change scaled by Time.deltaTime. Full thirst or hunger, or a fatigue day count above 3, runs
 * Health, and health reaching its slider minimum calls Death, which disables look, movement and
 * interaction. Limits come from each slider's min and max, not the SO_Player ranges.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Vitals : MonoBehaviour
{
    public static Vitals instance;
    public static bool isRested = false;

    #region Scriptable Object
    public SO_Player so_player;
    #endregion
    #region TMP Variables
    public TMP_Text playerNameText;
    public TMP_Text moneyText;
    #endregion
    #region Slider & Image Variable
    /// <summary>
    /// Both arrays use one order: 0 health, 1 thirst, 2 hunger, 3 urine, 4 alcohol, 5 fatigue.
    /// </summary>
    public Slider[] vitalSliders;
    public Image[] vitalSliderFillImages;
    #endregion
    #region Properties
    /// <summary>
    /// Static, so any script can read the current values; only this class writes them.
    /// </summary>
    public static string _playerName { get; private set; }
    public static float _health { get; private set; }
    public static float _thirst { get; private set; }
    public static float _hunger { get; private set; }
    public static float _urine { get; private set; }
    public static float _alcohol { get; private set; }
    public static float _fatigue { get; private set; }
    public static int _money { get; private set; }
    #endregion

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        _playerName = so_player.playerName;
        _health = so_player.health;
        _thirst = so_player.thirst;
        _hunger = so_player.food;
        _urine = so_player.urine;
        _alcohol = so_player.alcohol;
        _fatigue = so_player.fatigue;
        _money = so_player.money;

        // Update UI
        UpdateUI();
    }

    private void Update()
    {
        UpdateVitalValues();
        UpdateUI();
    }

    private void UpdateVitalValues()
    {
        // Vital Incremental
        StartCoroutine(Thirst(0.009f, 2.5f, 0.25f));
        StartCoroutine(Hunger(0.011f, 2.5f, 0.25f));
        StartCoroutine(Urine(0.005f, 2.55f));
        // A zero rate means alcohol never rises by itself; 0.021 per second is its decay, times
        // 2.5 while moving.
        StartCoroutine(Alcohol(0f, 2.5f, 0.021f));
        StartCoroutine(Fatigue(Clock.fatigueTime, 0.15f));
    }

    private void UpdateUI()
    {
        // Vital UI Slider Values
        vitalSliders[0].value = _health;
        vitalSliders[1].value = _thirst;
        vitalSliders[2].value = _hunger;
        vitalSliders[3].value = _urine;
        vitalSliders[4].value = _alcohol;
        vitalSliders[5].value = _fatigue;
        playerNameText.text = $"{_playerName}";
        moneyText.text = $"{_money}";
        // Health
        if (_health <= vitalSliders[0].maxValue / 2)
        {
            // Health warns red at or below half its slider maximum, e.g. 12 of 24; the other
            // vitals below warn only once they reach their maximum.
            vitalSliderFillImages[0].color = Color.red;
        }
        else
        {
            vitalSliderFillImages[0].color = Color.white;
        }
        // Thirst
        if (_thirst >= vitalSliders[1].maxValue)
        {
            vitalSliderFillImages[1].color = Color.red;
        }
        else
        {
            vitalSliderFillImages[1].color = Color.white;
        }
        // Hunger
        if (_hunger >= vitalSliders[2].maxValue)
        {
            vitalSliderFillImages[2].color = Color.red;
        }
        else
        {
            vitalSliderFillImages[2].color = Color.white;
        }
        // Urine
        if (_urine >= vitalSliders[3].maxValue)
        {
            vitalSliderFillImages[3].color = Color.red;
        }
        else
        {
            vitalSliderFillImages[3].color = Color.white;
        }
        // Alcohol
        if (_alcohol >= vitalSliders[4].maxValue)
        {
            vitalSliderFillImages[4].color = Color.red;
        }
        else
        {
            vitalSliderFillImages[4].color = Color.white;
        }
        // Fatigue
        if (_fatigue >= vitalSliders[5].maxValue)
        {
            vitalSliderFillImages[5].color = Color.red;
        }
        else
        {
            vitalSliderFillImages[5].color = Color.white;
        }

        // Money
        if(_money <= 0)
        {
            // Money is floored at zero here, after the text was already written this frame, so a
            // negative balance can show for one frame before reading 0 in red.
            moneyText.color = Color.red;
            _money = 0;
        }
        else if(_money > 0)
        {
            moneyText.color = Color.green;
        }
    }

    private void Death()
    {
        // Uses the static instances set in each component's Awake; this component keeps running,
        // so vitals and UI still update after death.
        PLAYER_Camera.instance.enabled = false;
        PLAYER_Movement.instance.enabled = false;
        Interaction.instance.enabled = false;
    }

    // Incremental
    IEnumerator Health(float value)
    {
        // Each caller in a frame subtracts again, so full thirst and full hunger together drain
        // 0.25 + 0.25 = 0.5 health per second.
        _health -= value * Time.deltaTime;
        if (_health >= vitalSliders[0].maxValue)
        {
            _health = vitalSliders[0].maxValue;
        }
        else if (_health <= vitalSliders[0].minValue)
        {
            _health = vitalSliders[0].minValue;
            Death();
        }
        yield return null;
    }

    IEnumerator Thirst(float value, float times, float healthValue)
    {
        if (PLAYER_Movement.instance.isMoving == true)
        {
            // Example: 0.009 per second standing, 0.009 × 2.5 = 0.0225 per second while moving.
            _thirst += value * times * Time.deltaTime;
        }
        else
        {
            _thirst += value * Time.deltaTime;
        }
        if (_thirst >= vitalSliders[1].maxValue)
        {
            _thirst = vitalSliders[1].maxValue;
            StartCoroutine(Health(healthValue));
        }
        else if (_thirst <= vitalSliders[1].minValue)
        {
            _thirst = vitalSliders[1].minValue;
            StopCoroutine(Health(0));
        }
        yield return null;
    }

    IEnumerator Hunger(float value, float times, float healthValue)
    {
        if(PLAYER_Movement.instance.isMoving == true)
        {
            _hunger += value * times * Time.deltaTime;
        }
        else 
        {
            _hunger += value * Time.deltaTime;
        }
        if (_hunger >= vitalSliders[2].maxValue)
        {
            _hunger = vitalSliders[2].maxValue;
            StartCoroutine(Health(healthValue));
        }
        else if (_hunger <= vitalSliders[2].minValue)
        {
            _hunger = vitalSliders[2].minValue;
            StopCoroutine(Health(0));
        }
        yield return null;
    }

    IEnumerator Urine(float value, float pissValue)
    {
        // Urine builds at 0.005 per second only while thirst is above the minimum of slider 3.
        if (_thirst > vitalSliders[3].minValue)
        {
            _urine += value * Time.deltaTime;
        }
        if (_urine >= vitalSliders[3].maxValue)
        {
            _urine = vitalSliders[3].maxValue;
        }
        else if (_urine <= vitalSliders[3].minValue)
        {
            _urine = vitalSliders[3].minValue;
        }
        if (Input.GetButton("Piss") && _urine > vitalSliders[3].minValue)
        {
            // Holding Piss drains 2.55 per second; this comes after the clamp, so the value can
            // dip below the minimum until the next frame's clamp.
            _urine -= pissValue * Time.deltaTime;
        }
        yield return null;
    }

    IEnumerator Alcohol(float value, float times, float subtract)
    {
        _alcohol += value * Time.deltaTime;
        // Decay applies only above the minimum; e.g. a level of 1 clears in about 1 / 0.021 ≈ 48
        // seconds standing still.
        if (_alcohol > vitalSliders[4].minValue)
        {
            if (PLAYER_Movement.instance.isMoving == true)
            {
                _alcohol -= subtract * times * Time.deltaTime;
            }
            else
            {
                _alcohol -= subtract * Time.deltaTime;
            }
        }
        if (_alcohol >= vitalSliders[4].maxValue)
        {
            _alcohol = vitalSliders[4].maxValue;
        }
        else if (_alcohol <= vitalSliders[4].minValue)
        {
            _alcohol = vitalSliders[4].minValue;
        }
        yield return null;
    }

    IEnumerator Fatigue(float time, float healthValue)
    {
        // isRested is cleared and fatigue is overwritten from Clock.fatigueTime on every call, so
        // the health branch depends only on Clock.fatigueDay being above 3, and changes from Sleep
        // or AddFatigue last only until the next frame.
        isRested = false;
        _fatigue = time;

        if (!isRested && Clock.fatigueDay > 3)
        {
            StartCoroutine(Health(healthValue));
        }
        else if ((isRested && Clock.fatigueDay < 3) || isRested == true)
        {
            StopCoroutine(Health(0));
        }
        if (_fatigue >= vitalSliders[5].maxValue)
        {
            _fatigue = vitalSliders[5].maxValue;
        }
        else if (_fatigue <= vitalSliders[5].minValue)
        {
            _fatigue = vitalSliders[5].minValue;
        }
        yield return null;
    }


    // additions
    public void TakeDamage(float damage)
    {
        // Health runs at once, so health is clamped and checked for death; the others adjust
        // values with no clamping, and the per-frame coroutines clamp thirst, hunger, urine and
        // alcohol on the next frame.
        _health -= damage;
        StartCoroutine(Health(0));
    }
    public void Heal(float heal)
    {
        _health += heal;
    }
    public void AddThirst(float add)
    {
        _thirst += add;
    }
    public void Drink(float drink)
    {
        _thirst -= drink;
    }
    public void AddUrine(float add)
    {
        _urine += add;
    }
    public void Eat(float eat)
    {
        _hunger -= eat;
    }
    public void AddHunger(float add)
    {
        _hunger += add;
    }
    public void Piss(float piss)
    {
        _urine -= piss;
    }
    public void AddAlcohol(float add)
    {
        _alcohol += add;
    }
    public void SubtractAlcohol(float subtract)
    {
        _alcohol -= subtract;
    }
    public void Sleep(float sleep)
    {
        _fatigue -= sleep;
    }
    public void AddFatigue(float add)
    {
        _fatigue += add;
    }
    public void SpendMoney(int spend)
    {
        // Can go negative; UpdateUI floors the balance at zero.
        _money -= spend;
    }
    public void EarnMoney(int earn)
    {
        _money += earn;
    }
}

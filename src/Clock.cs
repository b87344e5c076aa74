/*
 * Runs the in-game clock and a separate fatigue timer every frame, sharing them through static
 * fields used by Bed, Shop and Vitals. ClockTimer advances clockTime by real time times speed and
 * wraps it at 24 hours. On each wrap it counts a day and may bump the shop-respawn and fatigue-day
 * counters, then it shows hours and minutes. FatigueClock adds to fatigueTime faster while the
 * player is moving or drunk, and zeroes it once the player is rested.
 */
using System;
using TMPro;
using UnityEngine;

public class Clock : MonoBehaviour
{
    public TMP_Text clockText;
    public float speed, startTime;
    private float _speed, _startTime;
    private int _currentDay;
    public static float fatigueTime = 0;
    public static int fatigueDay = 0;
    private TimeSpan _currentTime;
    public static float clockTime = 0;
    public static int shopRespawnDays = 0;

    void Start()
    {
        _currentDay = 1;
        shopRespawnDays = 1;
        fatigueDay = 1;
        fatigueTime = 0;
        _speed = speed;
        _startTime = startTime;
        clockTime = _startTime;
    }

    void Update()
    {
        ClockTimer();
        FatigueClock(2.55f, 5.1f);
    }

    private void ClockTimer()
    {
        // Speed is in game hours per real second: at speed 0.1, sixty real seconds add 6 in-game
        // hours.
        clockTime += Time.deltaTime * _speed;

        if (clockTime > 24)
        {
            if (Shop.productIsBought == true)
            {
                shopRespawnDays++;
            }
            if (Vitals._fatigue >= Vitals.instance.vitalSliders[5].maxValue)
            {
                fatigueDay++;
            }
            _currentDay++;
            // Subtracting 24 rather than zeroing keeps the overshoot, so 24.03 becomes 0.03.
            clockTime -= 24;
        }

        _currentTime = TimeSpan.FromHours(clockTime);

        // TimeSpan prints as something like 13:45:28.8000000, so the first two parts are hours and
        // minutes, and the seconds are dropped.
        string[] timeParts = _currentTime.ToString().Split(':');

        clockText.text = timeParts[0] + ":" + timeParts[1] + " - Day: " + _currentDay;
    }
    private void FatigueClock(float moveFatigue, float alcoholFatigue)
    {
        if (PLAYER_Movement.instance.isMoving)
        {
            // The alcohol check below adds a second increment each frame, so a sober, idle frame
            // adds 2 × deltaTime × speed, and a moving, drunk one adds (2.55 + 5.1) × deltaTime ×
            // speed.
            fatigueTime += Time.deltaTime * _speed * moveFatigue;
        }
        else
        {
            fatigueTime += Time.deltaTime * _speed;
        }

        if (Vitals._alcohol > 0)
        {
            fatigueTime += Time.deltaTime * _speed * alcoholFatigue;
        }
        else if(Vitals._alcohol <= 0)
        {
            fatigueTime += Time.deltaTime * _speed;
        }

        if (fatigueTime > 24 && Vitals.isRested)
        {
            fatigueTime = 0;
            fatigueDay = 1;
        }
        else if (Vitals.isRested)
        {
            fatigueTime = 0;
            fatigueDay = 1;
        }
    }
}

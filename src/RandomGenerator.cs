/*
 * Repeatedly stores a drink name picked at random from a fixed list of three in m_objectName.
 */
using TMPro;

using UnityEngine;

public class RandomGenerator : MonoBehaviour
{
    [SerializeField] private string m_objectName;

    private string[] randomDrinkNames;

    private float time = 0.0f;

    private void Update()
    {
        float interpolationPeriod = 3f;

        if (Time.time > time)
        {
            // The delay is 3 × deltaTime, so a new name is picked about every three frames: at 60
            // fps, roughly every 0.05 seconds.
            time = Time.time + interpolationPeriod * Time.deltaTime;
            RandomNameGenerator();
        }
    }
    private void RandomNameGenerator()
    {
        randomDrinkNames = new string[] { "Piss Light 5%", "Piss Strong 9%", "Piss Vodka 66%" };
        System.Random rnd = new System.Random();

        int position = rnd.Next(randomDrinkNames.Length);

        m_objectName = randomDrinkNames[position];
    }
}

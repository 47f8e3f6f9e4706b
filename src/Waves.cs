using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Waves : MonoBehaviour
{
    public float[] waves;
    public float alive;

    public float currentwaveamount;
    public GameObject goatboss;
    public GameObject bossdropper;
    public int round;
    public Text wavecounter;
    // Start is called before the first frame update
    void Start()
    {
        System.Random rand = new System.Random();
        for (int i=0; i < waves.Length; i++)
        {
            // Wave i spawns between 6i+1 and 6i+4 enemies (Next excludes its upper bound). For
            // example, wave 2 spawns 13 to 16.
            waves[i] = rand.Next(6*i+1, 6*i + 5);
        }

        StartCoroutine(NextWave());
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Runs waves 0 to 3 in order, so waves must have at least 4 entries. After those, the boss
    /// spawns once.
    /// </summary>
    IEnumerator NextWave()
    {
        //4 waves are normal, after that goatman
        while (round < 4)
        {
            wavecounter.text = "Wave: " + (round + 1);
            //start the wave
            currentwaveamount = waves[round];
            // Gives the spawners a second to raise alive before the end-of-wave check starts
            // polling it.
            yield return new WaitForSeconds(1);
            //wait for it to end
            while(alive > 0)
            {
                yield return new WaitForSeconds(1);
            }
            round = round + 1;
            //wait for the next wave
            yield return new WaitForSeconds(5);
        }

        //spawn boss
        if(round==4)
        {
            Instantiate(goatboss, bossdropper.transform.position, bossdropper.transform.rotation);
            round = round + 1;
        }

    }
}

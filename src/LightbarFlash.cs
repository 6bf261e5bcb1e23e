/*
 * Alternates two light objects: red starts on and blue off, and both swap each time more than
 * flashPeriod seconds accumulate.
 */
using UnityEngine;

public class LightbarFlash : MonoBehaviour
{
    public GameObject redLight;
    public GameObject blueLight;
    public float flashPeriod;

    private float time;

    // Use this for initialization
    void Start ()
    {
        redLight.SetActive(true);
        blueLight.SetActive(false);
    }
	
	// Update is called once per frame
	void Update ()
    {
        time += Time.deltaTime;
		if (time > flashPeriod)
        {
            // Resetting to zero discards any overshoot, so each period runs slightly past
            // flashPeriod.
            time = 0;
            redLight.SetActive(!redLight.activeSelf);
            blueLight.SetActive(!blueLight.activeSelf);
        }
	}
}

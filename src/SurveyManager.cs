/*
 * Quits the application timeBeforeQuit seconds (5 by default) after this component starts, logging
 * a message just before it does.
 */
using System.Collections;
using UnityEngine;

public class SurveyManager : MonoBehaviour 
{
	public float timeBeforeQuit = 5.0f;

    // Use this for initialization
    void Start () 
	{
        StartCoroutine(QuitApp());
    }

    IEnumerator QuitApp()
    {
        // WaitForSeconds counts scaled time, so a Time.timeScale of 0 postpones the quit.
        yield return new WaitForSeconds(timeBeforeQuit);
        Debug.Log("Survey quits..");
        Application.Quit();        
    }
}

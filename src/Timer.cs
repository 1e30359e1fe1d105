using UnityEngine;
using UnityEngine.UI;
using System;

public class Timer : MonoBehaviour
{

    Text textClock;
    private string minute;
    private string second;

    // Use this for initialization
    void Start()
    {
        textClock = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        minute = LeadingZero((int)(Time.time / 60));
        second = LeadingZero((int)(Time.time % 60));
        string millisecond = (int)(Time.time * 1000) % 1000 + "";
        textClock.text = "Timer\n" + minute + ":" + second + ":" + millisecond;
    }


    //Function to always add a '0' before numbers between 0 and 9
    string LeadingZero(int n)
    {
        return n.ToString().PadLeft(2, '0');
    }
}

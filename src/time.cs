using System;
using UnityEngine;

public class time : MonoBehaviour
{
    public GameObject camera;
    public GameObject lab;
    public string output1;

    // Время в секундах преобразуется в формат вывода: 1.1 в 00:01, 1.6 в 00:01, 68.3 в 01:08
    private String TimeToString(float time)
    {
        // Any time under one second is shown as 00:01 rather than 00:00.
        if(time > 0 & time < 1)
        {
            return output1 = "00:01";
        }

        int hours = (int)time / 3600;    // Часы : минуты : секунды = hours : min : sec
        // Minutes within the hour: 3725 s gives 62 - 60 = 2.
        int min = (int)(time / 60) - ((int)(time / 3600) * 60);
        // Seconds within the minute: 68.3 s gives 68 - 60 = 8, so 01:08.
        int sec = (int)time - ((int)(time / 60) * 60);

        string Text_out = string.Empty;
        if (hours > 0)
        {
            // Hours are not padded and appear only when nonzero: 3725 s gives 1:02:05.
            Text_out += hours + ":";
        }

        Text_out += string.Format("{0:D2}:", min);
        Text_out += string.Format("{0:D2}", sec);

        output1 = Text_out;
        return Text_out;   
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        TimeToString(camera.GetComponent<micRecord>().recordingTime);
        lab.GetComponent<UILabel>().text = output1;
        // Saves the formatted time every frame for reading elsewhere.
        PlayerPrefs.SetString("output1", output1);
    }
}

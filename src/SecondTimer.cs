/*
 * Counts elapsed time as mm:ss and writes it to a UILabel on the same object. setActive or resume
 * schedules a tick one second later. Each tick, while active, advances the count, refreshes the
 * label and schedules the next tick, so clearing active ends the chain at the pending tick. pause
 * cancels pending ticks at once.
 */
using UnityEngine;
using System.Collections;

public class SecondTimer : MonoBehaviour
{

    public bool active = false;
    public string secondText;
    public string minuteText;
    public string timeText;
    int second = 0;
    int minute = 0;

    public UILabel view;

    void Awake()
    {
        view = transform.GetComponent<UILabel>();
    }

    void Start()
    {
        second = 0;
    }

    IEnumerator timeUpdate(float f)
    {
        yield return new WaitForSeconds(f);
        run();
    }

    IEnumerator WaitAndDo(float time, DelayedMethod method)
    {
        yield return new WaitForSeconds(time);
        method();
    }

    public void reset()
    {
        view.text = "00:00";
        // StopCoroutine by name does not stop coroutines started from an IEnumerator or the
        // WaitAndDo chain.
        StopCoroutine("timeUpdate");
        print("timer reset");
        second = 0;
        minute = 0;
    }

    public void pause()
    {
        StopAllCoroutines();
        active = false;

    }

    public void resume()
    {
        active = true;
        // A pending tick is stopped first, so a second call never starts a second chain.
        StopAllCoroutines();
        StartCoroutine(timeUpdate(1f));
    }

    public void setActive()
    {
        active = true;
        StopAllCoroutines();
        StartCoroutine(timeUpdate(1f));
    }

    public void setPassive()
    {
        active = false;
    }

    void run()
    {

        if (active)
        {
            // Seconds roll over at 60: a tick at 00:59 makes second 60, which becomes minute 1,
            // second 0, and shows as 01:00.
            second++;

            if (second > 59)
            {
                minute++;
                second = 0;
            }

            if (second < 10)
            {
                secondText = "0" + second.ToString();
            }
            else
            {
                secondText = second.ToString();
            }

            // Minutes have no cap, so past 99 the text simply grows to three digits.
            if (minute < 10)
            {
                minuteText = "0" + minute.ToString();
            }
            else
            {
                minuteText = minute.ToString();
            }


            timeText = minuteText + ":" + secondText;

            if (view != null)
            {
                view.text = timeText;
            }

            // Because each tick schedules the next one rather than looping, every tick checks
            // active at the moment it fires.
            StartCoroutine(WaitAndDo(1f, run));
        }
    }
    delegate void DelayedMethod();
}

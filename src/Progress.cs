/*
 * Shows a loading bar that starts at 10% width and grows by 0.01 per step, keeping monsterObj 0.2
 * past its right end. At full width it unloads scene 0 and loads "MainScene". StartLoading offers
 * an asynchronous alternative: it loads "MainScene" with activation held, advances the displayed
 * percentage one point per frame toward the real progress, finishes at 100, and only then allows
 * activation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class Progress : MonoBehaviour
{
    private float timer;
    public GameObject monsterObj;
    // Start is called before the first frame update
    private void Start()
    {
        transform.localScale = new Vector3(0.1f, 1, 1);
        var width = this.gameObject.GetComponent<Renderer>().bounds.size.x;
        // Example: x = 0 and width 0.5 place the monster at x = 0.7.
        var position = new Vector3(transform.position.x + width + 0.2f, transform.position.y, 0);
        monsterObj.transform.SetPositionAndRotation(position, Quaternion.identity);
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        // At most one step per frame, and only after 0.01 s has built up, so the bar's 90 steps
        // take at least 0.9 s.
        if (timer >= 0.01f)
        {
            if (transform.localScale.x < 1)
            {
                transform.localScale = new Vector3(transform.localScale.x + 0.01f, 1, 1);
                timer = 0;
                var width = this.gameObject.GetComponent<Renderer>().bounds.size.x;
                var position = new Vector3(transform.position.x + width + 0.2f, transform.position.y, 0);
                monsterObj.transform.SetPositionAndRotation(position, Quaternion.identity);
            }
            else
            {
                SceneManager.UnloadSceneAsync(0);
                SceneManager.LoadScene("MainScene");
            }
        }
    }

    void SetLoadingPercentage(int displayProgress)
    {
        transform.localScale = new Vector3(displayProgress / 100f, 1, 1);
    }

    IEnumerator StartLoading()
    {
        int displayProgress = 0, toProgress = 0;

        AsyncOperation op = SceneManager.LoadSceneAsync("MainScene");
        // With activation held, Unity reports progress only up to 0.9, which is why the loop below
        // stops there.
        op.allowSceneActivation = false;

        while (op.progress < 0.9f)
        {
            // Example: progress 0.45 gives a target of 45, and the bar climbs one point per frame
            // until it reaches 45.
            toProgress = (int)(op.progress * 100);

            while (displayProgress < toProgress)
            {
                ++displayProgress;
                SetLoadingPercentage(displayProgress);
                yield return new WaitForEndOfFrame();
            }
            yield return null;
        }

        // Once the scene is ready, the rest of the bar is filled before activation.
        toProgress = 100;
        while (displayProgress < toProgress)
        {
            ++displayProgress;
            SetLoadingPercentage(displayProgress);
            yield return new WaitForEndOfFrame();
        }

        op.allowSceneActivation = true;
    }
}

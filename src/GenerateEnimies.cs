/*
 * Spawns timed waves of enemy prefabs at this object's position, with the schedule picked from the
 * active scene's name and the route number in pointIndex. Start builds one array of (delay,
 * prefab) entries through one of eight per-scene builder methods and queues one Invoke of
 * EnimyCome per entry. Each call of EnimyCome takes the next array entry in order through the
 * shared counter curIndex, so the arrays must stay sorted by delay for each prefab to appear at
 * its own time. Other code can ask whether the whole schedule has fired through IsAllGenerated,
 * and can read the inspector value MAX_TIME through GetMaxTime.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// One instance drives one route: pointIndex chooses between the two schedules each scene method
/// defines, and every enemy appears at this object's transform position.
/// </summary>
public class GenerateEnimies : MonoBehaviour
{
    /// <summary>
    /// Only 0 and 1 have schedules; any other value makes every scene method return null.
    /// </summary>
    public int pointIndex;//当前第几条线路
    /// <summary>
    /// Each prefab field is read only when a builder method runs in Start, so any prefab a scene's
    /// schedule uses must be assigned before the scene starts, or Instantiate is handed an empty
    /// reference.
    /// </summary>
    public GameObject dadaoEnimyPrefab;
    public GameObject fashiEnimyPrefab;
    public GameObject goastEnimyPrefab;
    public GameObject dunpaiEnimyPrefab;
    public GameObject flyEnimyPrefab;
    public GameObject mengmaEnimyPrefab;
    public GameObject bossEnimyPrefab;
    public GameObject spiderEnimyPrefab;
    /// <summary>
    /// Set in the inspector and only handed out by GetMaxTime; nothing here checks spawn delays
    /// against it, and several schedules run past 100, such as the 110-second entry in Scene1_8.
    /// </summary>
    public float MAX_TIME=100;


    /// <summary>
    /// One scheduled spawn: the delay in seconds after Start and the prefab to create when that
    /// delay runs out.
    /// </summary>
    class EnimyItem
    {
        public GameObject enimyPrefab;
        /// <summary>
        /// Seconds counted from the Start call, since Start passes it straight to Invoke as the
        /// delay.
        /// </summary>
        public float genTime;

        public EnimyItem(float genTime,GameObject enimyPrefab) {
            this.enimyPrefab = enimyPrefab;
            this.genTime = genTime;
        }

    }

    /// <summary>
    /// Filled once in Start and read by EnimyCome and IsAllGenerated; its order, not the Invoke
    /// order, decides which prefab each spawn uses.
    /// </summary>
    EnimyItem[] enimies;

    /// <summary>
    /// Both the number of enemies spawned so far and the index of the next entry to spawn; it
    /// starts at 0 and only ever goes up.
    /// </summary>
    private int curIndex;

    /// <summary>
    /// Runs once when the component starts. It fills enimies for the current scene and route, then
    /// queues every spawn at once, so all timing is fixed at this point.
    /// </summary>
    void Start()
    {
        // The scene name is the only key into the schedules; a scene whose name matches none of
        // the eight cases leaves enimies null.
        string sceneName = SceneManager.GetActiveScene().name;
        Debug.Log("sceneName===="+sceneName);
        // Each case calls one builder, and each builder reads pointIndex, so pointIndex must
        // already be set when Start runs.
        switch (sceneName)
        {
            case "Scene1_1":
                enimies = GetScene1_1Items();
                Debug.Log("敌人数量=="+enimies.Length);
                break;
            case "Scene1_2":
                enimies = GetScene1_2Items();
                break;
            case "Scene1_3":
                enimies = GetScene1_3Items();
                break;
            case "Scene1_4":
                enimies = GetScene1_4Items();
                break;
            case "Scene1_5":
                enimies = GetScene1_5Items();
                break;
            case "Scene1_6":
                enimies = GetScene1_6Items();
                break;
            case "Scene1_7":
                enimies = GetScene1_7Items();
                break;
            case "Scene1_8":
                enimies = GetScene1_8Items();
                break;
        }

        // Requires a non-null enimies; an unmatched scene name or a pointIndex other than 0 or 1
        // leaves it null, and this loop then throws.
        foreach (var item in enimies)
        {
            // Invoke finds the method by this name string, so renaming EnimyCome stops every
            // spawn. Entries with equal delays, such as the two at 34.6 seconds in Scene1_6, fire
            // in the same frame and still spawn both prefabs in array order, because each call
            // takes the next entry.
            Invoke("EnimyCome", item.genTime);
        }

    }

    /// <summary>
    /// Hands out MAX_TIME unchanged; the value does not depend on the scene or route.
    /// </summary>
    public float GetMaxTime() {
        return MAX_TIME;
    }

    /**
     * Scene1_1
     * */
    EnimyItem[] GetScene1_1Items() {
        // Stays null when pointIndex is neither 0 nor 1, and the null is returned to Start as it
        // is.
        EnimyItem[] items=null;
        if (pointIndex==0)
        {
            // 13 entries from 10 to 98 seconds, sorted by delay as EnimyCome requires;
            // IsAllGenerated turns true after the spawn at 98 seconds.
            items = new EnimyItem[] {
            new EnimyItem(10f,dadaoEnimyPrefab),
            new EnimyItem(12.5f,dadaoEnimyPrefab),
            new EnimyItem(30f,dadaoEnimyPrefab),
            new EnimyItem(33f,fashiEnimyPrefab),
            new EnimyItem(60f,dadaoEnimyPrefab),
            new EnimyItem(62f,dadaoEnimyPrefab),
            new EnimyItem(68f,dadaoEnimyPrefab),
            new EnimyItem(70.5f,dadaoEnimyPrefab),
            new EnimyItem(90f,fashiEnimyPrefab),
            new EnimyItem(91f,dadaoEnimyPrefab),
            new EnimyItem(92.5f,dadaoEnimyPrefab),
            new EnimyItem(95f,fashiEnimyPrefab),
            new EnimyItem(98f,dadaoEnimyPrefab),
            };
        }
        else if (pointIndex == 1)
        {
            // 9 entries, none before 31 seconds, so the first enemy on this route appears 21
            // seconds after the first one on route 0.
            items = new EnimyItem[] {
            new EnimyItem(31f,dadaoEnimyPrefab),
            new EnimyItem(34f,fashiEnimyPrefab),
            new EnimyItem(61f,fashiEnimyPrefab),
            new EnimyItem(63f,dadaoEnimyPrefab),
            new EnimyItem(65f,dadaoEnimyPrefab),
            new EnimyItem(94f,fashiEnimyPrefab),
            new EnimyItem(96f,dadaoEnimyPrefab),
            new EnimyItem(99f,fashiEnimyPrefab),
            new EnimyItem(100f,dadaoEnimyPrefab),
            };
        }
        return items;
    }

    /**
     * Scene1_2
     * */
    EnimyItem[] GetScene1_2Items()
    {
        // Each builder from here on follows the same pattern: null unless pointIndex is 0 or 1,
        // and a new array on each call.
        EnimyItem[] items = null;
        if (pointIndex == 0)
        {
            // 22 entries; the first at 2 seconds is the earliest spawn in any schedule here.
            items = new EnimyItem[] {
            new EnimyItem(2f,goastEnimyPrefab),

            new EnimyItem(10f,goastEnimyPrefab),
            new EnimyItem(12.5f,dadaoEnimyPrefab),
            new EnimyItem(13f,dadaoEnimyPrefab),
            new EnimyItem(13.5f,dadaoEnimyPrefab),
            new EnimyItem(14.5f,dadaoEnimyPrefab),
            new EnimyItem(30f,dadaoEnimyPrefab),
            new EnimyItem(33f,fashiEnimyPrefab),
            new EnimyItem(60f,goastEnimyPrefab),
            new EnimyItem(62f,goastEnimyPrefab),
            new EnimyItem(64.5f,dadaoEnimyPrefab),
            new EnimyItem(68f,dadaoEnimyPrefab),
            new EnimyItem(70.5f,dadaoEnimyPrefab),
            new EnimyItem(73f,goastEnimyPrefab),
            new EnimyItem(75f,goastEnimyPrefab),
            new EnimyItem(77f,dadaoEnimyPrefab),
            new EnimyItem(90f,fashiEnimyPrefab),
            new EnimyItem(91f,dadaoEnimyPrefab),
            new EnimyItem(92.5f,dadaoEnimyPrefab),
            new EnimyItem(93.5f,dadaoEnimyPrefab),
            new EnimyItem(95f,fashiEnimyPrefab),
            new EnimyItem(98f,dadaoEnimyPrefab),
            };
        }
        else if (pointIndex == 1)
        {
            // 10 entries from 31 to 100 seconds; every entry added here must keep its delay in
            // order with the others.
            items = new EnimyItem[] {
            new EnimyItem(31f,dadaoEnimyPrefab),
            new EnimyItem(34f,fashiEnimyPrefab),
            new EnimyItem(61f,fashiEnimyPrefab),
            new EnimyItem(63f,goastEnimyPrefab),
            new EnimyItem(65f,dadaoEnimyPrefab),
            new EnimyItem(68f,goastEnimyPrefab),
            new EnimyItem(94f,goastEnimyPrefab),
            new EnimyItem(96f,dadaoEnimyPrefab),
            new EnimyItem(99f,goastEnimyPrefab),
            new EnimyItem(100f,dadaoEnimyPrefab),
            };
        }
        return items;
    }


    /**
     * Scene1_3
     * */
    EnimyItem[] GetScene1_3Items()
    {
        EnimyItem[] items = null;
        if (pointIndex == 0)
        {
            // 27 entries from 10 to 98 seconds; the 33.4-second entry sits between 33 and 35,
            // which keeps the array sorted.
            items = new EnimyItem[] {
            new EnimyItem(10f,goastEnimyPrefab),
            new EnimyItem(12.5f,dadaoEnimyPrefab),
            new EnimyItem(13f,dadaoEnimyPrefab),
            new EnimyItem(13.5f,dadaoEnimyPrefab),
            new EnimyItem(14.5f,dadaoEnimyPrefab),
            new EnimyItem(15f,dadaoEnimyPrefab),
            new EnimyItem(15.5f,goastEnimyPrefab),
            new EnimyItem(30f,dadaoEnimyPrefab),
            new EnimyItem(33f,fashiEnimyPrefab),
            new EnimyItem(33.4f,dadaoEnimyPrefab),
            new EnimyItem(35f,fashiEnimyPrefab),
            new EnimyItem(37f,spiderEnimyPrefab),
            new EnimyItem(60f,goastEnimyPrefab),
            new EnimyItem(62f,dunpaiEnimyPrefab),
            new EnimyItem(64.5f,dunpaiEnimyPrefab),
            new EnimyItem(68f,dadaoEnimyPrefab),
            new EnimyItem(70.5f,dadaoEnimyPrefab),
            new EnimyItem(73f,goastEnimyPrefab),
            new EnimyItem(75f,dadaoEnimyPrefab),
            new EnimyItem(77f,dadaoEnimyPrefab),
            new EnimyItem(90f,dadaoEnimyPrefab),
            new EnimyItem(91f,dadaoEnimyPrefab),
            new EnimyItem(92.5f,dadaoEnimyPrefab),
            new EnimyItem(93f,dunpaiEnimyPrefab),
            new EnimyItem(93.5f,dadaoEnimyPrefab),
            new EnimyItem(95f,fashiEnimyPrefab),
            new EnimyItem(98f,dadaoEnimyPrefab),
            };
        }
        else if (pointIndex == 1)
        {
            // 11 entries; the last, at 102.5 seconds, runs past the default MAX_TIME of 100.
            items = new EnimyItem[] {
            new EnimyItem(31f,flyEnimyPrefab),
            new EnimyItem(34f,fashiEnimyPrefab),
            new EnimyItem(61f,fashiEnimyPrefab),
            new EnimyItem(63f,goastEnimyPrefab),
            new EnimyItem(65f,dadaoEnimyPrefab),
            new EnimyItem(68f,goastEnimyPrefab),
            new EnimyItem(94f,flyEnimyPrefab),
            new EnimyItem(96f,dadaoEnimyPrefab),
            new EnimyItem(99f,goastEnimyPrefab),
            new EnimyItem(100f,dadaoEnimyPrefab),

            new EnimyItem(102.5f,dunpaiEnimyPrefab),
            };
        }
        return items;
    }


    /**
     * Scene1_4
     * */
    EnimyItem[] GetScene1_4Items()
    {
        // Like the other builders, it makes a new array on each call, so changing it affects only
        // future Start calls.
        EnimyItem[] items = null;
        if (pointIndex == 0)
        {
            // 24 entries from 10 to 102 seconds.
            items = new EnimyItem[] {
            new EnimyItem(10f,goastEnimyPrefab),
            new EnimyItem(12.5f,dadaoEnimyPrefab),
            new EnimyItem(13f,dadaoEnimyPrefab),
            new EnimyItem(13.5f,dadaoEnimyPrefab),
            new EnimyItem(14.5f,dadaoEnimyPrefab),
            new EnimyItem(30f,dadaoEnimyPrefab),
            new EnimyItem(33f,fashiEnimyPrefab),
            new EnimyItem(60f,goastEnimyPrefab),
            new EnimyItem(62f,dunpaiEnimyPrefab),
            new EnimyItem(64.5f,dunpaiEnimyPrefab),
            new EnimyItem(68f,spiderEnimyPrefab),
            new EnimyItem(70.5f,dadaoEnimyPrefab),
            new EnimyItem(73f,goastEnimyPrefab),
            new EnimyItem(75f,dadaoEnimyPrefab),
            new EnimyItem(77f,dadaoEnimyPrefab),
            new EnimyItem(90f,dadaoEnimyPrefab),
            new EnimyItem(91f,dadaoEnimyPrefab),
            new EnimyItem(92.5f,dadaoEnimyPrefab),
            new EnimyItem(93f,dunpaiEnimyPrefab),
            new EnimyItem(93.5f,dadaoEnimyPrefab),
            new EnimyItem(95f,fashiEnimyPrefab),
            new EnimyItem(98f,dadaoEnimyPrefab),
            new EnimyItem(100f,dadaoEnimyPrefab),
            new EnimyItem(102f,dunpaiEnimyPrefab),
            };
        }
        else if (pointIndex == 1)
        {
            // 15 entries: the 10 regular ones up to 100 seconds, then five more from 102.5 to
            // 106.5 seconds, one each second.
            items = new EnimyItem[] {
            new EnimyItem(31f,flyEnimyPrefab),
            new EnimyItem(34f,fashiEnimyPrefab),
            new EnimyItem(61f,flyEnimyPrefab),
            new EnimyItem(63f,flyEnimyPrefab),
            new EnimyItem(65f,flyEnimyPrefab),
            new EnimyItem(68f,goastEnimyPrefab),
            new EnimyItem(94f,flyEnimyPrefab),
            new EnimyItem(96f,dadaoEnimyPrefab),
            new EnimyItem(99f,flyEnimyPrefab),
            new EnimyItem(100f,dadaoEnimyPrefab),

            new EnimyItem(102.5f,goastEnimyPrefab),
            new EnimyItem(103.5f,dadaoEnimyPrefab),
            new EnimyItem(104.5f,dadaoEnimyPrefab),
            new EnimyItem(105.5f,goastEnimyPrefab),
            new EnimyItem(106.5f,goastEnimyPrefab),
            };
        }
        return items;
    }

    /**
 * Scene1_5
 * */
    EnimyItem[] GetScene1_5Items()
    {
        EnimyItem[] items = null;
        if (pointIndex == 0)
        {
            // 30 entries; the tight groups, such as 34, 34.2 and 34.6 seconds, spawn stacked
            // enemies at nearly the same moment at this object's position.
            items = new EnimyItem[] {
            new EnimyItem(10f,goastEnimyPrefab),
            new EnimyItem(12.5f,dadaoEnimyPrefab),
            new EnimyItem(13f,dadaoEnimyPrefab),
            new EnimyItem(13.5f,dadaoEnimyPrefab),
            new EnimyItem(14.5f,dadaoEnimyPrefab),
            new EnimyItem(30f,dadaoEnimyPrefab),
            new EnimyItem(33f,spiderEnimyPrefab),
            new EnimyItem(34f,fashiEnimyPrefab),
            new EnimyItem(34.2f,fashiEnimyPrefab),
            new EnimyItem(34.6f,dadaoEnimyPrefab),
            new EnimyItem(60f,goastEnimyPrefab),
            new EnimyItem(62f,dunpaiEnimyPrefab),
            new EnimyItem(64.5f,dunpaiEnimyPrefab),
            new EnimyItem(64.7f,dunpaiEnimyPrefab),
            new EnimyItem(64.9f,spiderEnimyPrefab),
            new EnimyItem(65.7f,dunpaiEnimyPrefab),
            new EnimyItem(68f,dadaoEnimyPrefab),
            new EnimyItem(70.5f,dadaoEnimyPrefab),
            new EnimyItem(73f,goastEnimyPrefab),
            new EnimyItem(75f,dadaoEnimyPrefab),
            new EnimyItem(77f,dadaoEnimyPrefab),
            new EnimyItem(90f,dadaoEnimyPrefab),
            new EnimyItem(91f,dadaoEnimyPrefab),
            new EnimyItem(92.5f,spiderEnimyPrefab),
            new EnimyItem(93f,dunpaiEnimyPrefab),
            new EnimyItem(93.5f,dadaoEnimyPrefab),
            new EnimyItem(95f,fashiEnimyPrefab),
            new EnimyItem(98f,dadaoEnimyPrefab),
            new EnimyItem(100f,dadaoEnimyPrefab),
            new EnimyItem(102f,dunpaiEnimyPrefab),
            };
        }
        else if (pointIndex == 1)
        {
            // 17 entries, starting with two at 10 and 11 seconds.
            items = new EnimyItem[] {
            new EnimyItem(10f,flyEnimyPrefab),
            new EnimyItem(11f,flyEnimyPrefab),
            new EnimyItem(31f,flyEnimyPrefab),
            new EnimyItem(34f,fashiEnimyPrefab),
            new EnimyItem(61f,flyEnimyPrefab),
            new EnimyItem(63f,flyEnimyPrefab),
            new EnimyItem(65f,flyEnimyPrefab),
            new EnimyItem(68f,goastEnimyPrefab),
            new EnimyItem(94f,flyEnimyPrefab),
            new EnimyItem(96f,dadaoEnimyPrefab),
            new EnimyItem(99f,flyEnimyPrefab),
            new EnimyItem(100f,dadaoEnimyPrefab),

            new EnimyItem(102.5f,goastEnimyPrefab),
            new EnimyItem(103.5f,dadaoEnimyPrefab),
            new EnimyItem(104.5f,dadaoEnimyPrefab),
            new EnimyItem(105.5f,goastEnimyPrefab),
            new EnimyItem(106.5f,goastEnimyPrefab),
            };
        }
        return items;
    }


    /**
* Scene1_6
* */
    EnimyItem[] GetScene1_6Items()
    {
        EnimyItem[] items = null;
        if (pointIndex == 0)
        {
            // 31 entries. Two share the delay 34.6, and that is allowed: both Invokes fire in one
            // frame, and the two calls spawn the fashi prefab and then the dunpai prefab,
            // following array order.
            items = new EnimyItem[] {
                new EnimyItem(10f,fashiEnimyPrefab),
            new EnimyItem(12.5f,dadaoEnimyPrefab),
            new EnimyItem(13f,mengmaEnimyPrefab),
            new EnimyItem(13.5f,dadaoEnimyPrefab),
            new EnimyItem(14.5f,dunpaiEnimyPrefab),
            new EnimyItem(30f,dunpaiEnimyPrefab),
            new EnimyItem(33f,spiderEnimyPrefab),
            new EnimyItem(34f,dunpaiEnimyPrefab),
            new EnimyItem(34.2f,dunpaiEnimyPrefab),
            new EnimyItem(34.6f,fashiEnimyPrefab),
            new EnimyItem(34.6f,dunpaiEnimyPrefab),
            new EnimyItem(60f,goastEnimyPrefab),
            new EnimyItem(62f,mengmaEnimyPrefab),
            new EnimyItem(64.5f,mengmaEnimyPrefab),
            new EnimyItem(64.7f,mengmaEnimyPrefab),
            new EnimyItem(64.9f,spiderEnimyPrefab),
            new EnimyItem(65.7f,dunpaiEnimyPrefab),
            new EnimyItem(68f,dadaoEnimyPrefab),
            new EnimyItem(70.5f,mengmaEnimyPrefab),
            new EnimyItem(73f,goastEnimyPrefab),
            new EnimyItem(75f,mengmaEnimyPrefab),
            new EnimyItem(77f,dadaoEnimyPrefab),
            new EnimyItem(90f,dunpaiEnimyPrefab),
            new EnimyItem(91f,mengmaEnimyPrefab),
            new EnimyItem(92.5f,dunpaiEnimyPrefab),
            new EnimyItem(93f,mengmaEnimyPrefab),
            new EnimyItem(93.5f,dadaoEnimyPrefab),
            new EnimyItem(95f,fashiEnimyPrefab),
            new EnimyItem(98f,dadaoEnimyPrefab),
            new EnimyItem(100f,dadaoEnimyPrefab),
            new EnimyItem(102f,dunpaiEnimyPrefab),
            };
        }
        else if (pointIndex == 1)
        {
            // 17 entries from 10 to 106.5 seconds.
            items = new EnimyItem[] {
            new EnimyItem(10f,flyEnimyPrefab),
            new EnimyItem(11f,flyEnimyPrefab),
            new EnimyItem(31f,flyEnimyPrefab),
            new EnimyItem(34f,fashiEnimyPrefab),
            new EnimyItem(61f,goastEnimyPrefab),
            new EnimyItem(63f,flyEnimyPrefab),
            new EnimyItem(65f,dadaoEnimyPrefab),
            new EnimyItem(68f,goastEnimyPrefab),
            new EnimyItem(94f,flyEnimyPrefab),
            new EnimyItem(96f,dadaoEnimyPrefab),
            new EnimyItem(99f,flyEnimyPrefab),
            new EnimyItem(100f,dadaoEnimyPrefab),

            new EnimyItem(102.5f,flyEnimyPrefab),
            new EnimyItem(103.5f,dadaoEnimyPrefab),
            new EnimyItem(104.5f,dadaoEnimyPrefab),
            new EnimyItem(105.5f,dadaoEnimyPrefab),
            new EnimyItem(106.5f,goastEnimyPrefab),
            };
        }
        return items;
    }


    /**
* Scene1_7
* */
    EnimyItem[] GetScene1_7Items()
    {
        EnimyItem[] items = null;
        if (pointIndex == 0)
        {
            // 30 entries from 10 to 102 seconds.
            items = new EnimyItem[] {
                new EnimyItem(10f,dunpaiEnimyPrefab),
            new EnimyItem(12.5f,dadaoEnimyPrefab),
            new EnimyItem(13f,dadaoEnimyPrefab),
            new EnimyItem(13.5f,dadaoEnimyPrefab),
            new EnimyItem(14.5f,dadaoEnimyPrefab),
            new EnimyItem(30f,dunpaiEnimyPrefab),
            new EnimyItem(33f,dunpaiEnimyPrefab),
            new EnimyItem(34f,dunpaiEnimyPrefab),
            new EnimyItem(34.2f,dunpaiEnimyPrefab),
            new EnimyItem(34.6f,dunpaiEnimyPrefab),
            new EnimyItem(60f,spiderEnimyPrefab),
            new EnimyItem(62f,dunpaiEnimyPrefab),
            new EnimyItem(64.5f,dunpaiEnimyPrefab),
            new EnimyItem(64.7f,dunpaiEnimyPrefab),
            new EnimyItem(64.9f,mengmaEnimyPrefab),
            new EnimyItem(65.7f,dunpaiEnimyPrefab),
            new EnimyItem(68f,dunpaiEnimyPrefab),
            new EnimyItem(70.5f,dadaoEnimyPrefab),
            new EnimyItem(73f,goastEnimyPrefab),
            new EnimyItem(75f,dadaoEnimyPrefab),
            new EnimyItem(77f,dadaoEnimyPrefab),
            new EnimyItem(90f,dadaoEnimyPrefab),
            new EnimyItem(91f,dadaoEnimyPrefab),
            new EnimyItem(92.5f,spiderEnimyPrefab),
            new EnimyItem(93f,dunpaiEnimyPrefab),
            new EnimyItem(93.5f,dunpaiEnimyPrefab),
            new EnimyItem(95f,mengmaEnimyPrefab),
            new EnimyItem(98f,dadaoEnimyPrefab),
            new EnimyItem(100f,dadaoEnimyPrefab),
            new EnimyItem(102f,mengmaEnimyPrefab),
            };
        }
        else if (pointIndex == 1)
        {
            // 17 entries; the dadao entry at 10 seconds comes before the first fly entry at 11
            // seconds.
            items = new EnimyItem[] {
            new EnimyItem(10f,dadaoEnimyPrefab),
            new EnimyItem(11f,flyEnimyPrefab),
            new EnimyItem(31f,flyEnimyPrefab),
            new EnimyItem(34f,fashiEnimyPrefab),
            new EnimyItem(61f,flyEnimyPrefab),
            new EnimyItem(63f,flyEnimyPrefab),
            new EnimyItem(65f,flyEnimyPrefab),
            new EnimyItem(68f,goastEnimyPrefab),
            new EnimyItem(94f,flyEnimyPrefab),
            new EnimyItem(96f,dadaoEnimyPrefab),
            new EnimyItem(99f,flyEnimyPrefab),
            new EnimyItem(100f,dadaoEnimyPrefab),

            new EnimyItem(102.5f,goastEnimyPrefab),
            new EnimyItem(103.5f,dadaoEnimyPrefab),
            new EnimyItem(104.5f,dadaoEnimyPrefab),
            new EnimyItem(105.5f,goastEnimyPrefab),
            new EnimyItem(106.5f,goastEnimyPrefab),
            };
        }
        return items;
    }

    /**
* Scene1_8
* */
    EnimyItem[] GetScene1_8Items()
    {
        // Scene1_8 has the longest schedules, and it is the only scene that uses bossEnimyPrefab.
        EnimyItem[] items = null;
        if (pointIndex == 0)
        {
            // 36 entries; the boss entry comes last at 110 seconds, so IsAllGenerated is true only
            // once the boss has spawned.
            items = new EnimyItem[] {
            new EnimyItem(10f,goastEnimyPrefab),
            new EnimyItem(12.5f,dadaoEnimyPrefab),
            new EnimyItem(13f,dadaoEnimyPrefab),
            new EnimyItem(13.5f,dadaoEnimyPrefab),
            new EnimyItem(14.5f,dadaoEnimyPrefab),
            new EnimyItem(30f,dadaoEnimyPrefab),
            new EnimyItem(33f,spiderEnimyPrefab),
            new EnimyItem(34f,fashiEnimyPrefab),
            new EnimyItem(34.2f,fashiEnimyPrefab),
            new EnimyItem(34.6f,dadaoEnimyPrefab),
            new EnimyItem(60f,goastEnimyPrefab),
            new EnimyItem(62f,dunpaiEnimyPrefab),
            new EnimyItem(64.5f,dunpaiEnimyPrefab),
            new EnimyItem(64.7f,dunpaiEnimyPrefab),
            new EnimyItem(64.9f,spiderEnimyPrefab),
            new EnimyItem(65.7f,dunpaiEnimyPrefab),
            new EnimyItem(68f,dadaoEnimyPrefab),
            new EnimyItem(70.5f,dadaoEnimyPrefab),
            new EnimyItem(73f,goastEnimyPrefab),
            new EnimyItem(75f,dadaoEnimyPrefab),
            new EnimyItem(77f,dadaoEnimyPrefab),
            new EnimyItem(90f,dadaoEnimyPrefab),
            new EnimyItem(91f,dadaoEnimyPrefab),
            new EnimyItem(92.5f,spiderEnimyPrefab),
            new EnimyItem(93f,dunpaiEnimyPrefab),
            new EnimyItem(93.5f,dadaoEnimyPrefab),
            new EnimyItem(95f,fashiEnimyPrefab),
            new EnimyItem(98f,dadaoEnimyPrefab),
            new EnimyItem(100f,dadaoEnimyPrefab),
            new EnimyItem(102f,dunpaiEnimyPrefab),
            new EnimyItem(104f,dunpaiEnimyPrefab),
            new EnimyItem(105f,dunpaiEnimyPrefab),
            new EnimyItem(106f,mengmaEnimyPrefab),
            new EnimyItem(107f,mengmaEnimyPrefab),
            new EnimyItem(108f,mengmaEnimyPrefab),
            new EnimyItem(110f,bossEnimyPrefab),
            };
        }
        else if (pointIndex == 1)
        {
            // 22 entries; the final one at 116.5 seconds comes 5.5 seconds after the one before
            // it, the longest gap in the last part of the schedule.
            items = new EnimyItem[] {
            new EnimyItem(10f,flyEnimyPrefab),
            new EnimyItem(11f,flyEnimyPrefab),
            new EnimyItem(31f,flyEnimyPrefab),
            new EnimyItem(34f,fashiEnimyPrefab),
            new EnimyItem(61f,flyEnimyPrefab),
            new EnimyItem(63f,flyEnimyPrefab),
            new EnimyItem(65f,flyEnimyPrefab),
            new EnimyItem(68f,goastEnimyPrefab),
            new EnimyItem(94f,flyEnimyPrefab),
            new EnimyItem(96f,dadaoEnimyPrefab),
            new EnimyItem(99f,flyEnimyPrefab),
            new EnimyItem(100f,dadaoEnimyPrefab),

            new EnimyItem(102.5f,goastEnimyPrefab),
            new EnimyItem(103.5f,dadaoEnimyPrefab),
            new EnimyItem(104.5f,dadaoEnimyPrefab),
            new EnimyItem(105.5f,goastEnimyPrefab),
            new EnimyItem(106.5f,goastEnimyPrefab),

            new EnimyItem(108.5f,dadaoEnimyPrefab),
            new EnimyItem(109.5f,flyEnimyPrefab),
            new EnimyItem(110.5f,flyEnimyPrefab),
            new EnimyItem(111f,flyEnimyPrefab),

            
            new EnimyItem(116.5f,flyEnimyPrefab),
            };
        }
        return items;
    }

    void Update()
    {
    }

    /// <summary>
    /// Called by the Invokes queued in Start, once for each entry. It ignores which Invoke fired
    /// and always spawns enimies[curIndex], so the k-th call, counted in time order, uses the k-th
    /// array entry. This matches each entry's own delay only while the array is sorted by genTime.
    /// </summary>
    public void EnimyCome()
    {
        Debug.Log("来怪物了==========");
        // The new enemy appears at this object's position at that moment, with no rotation; if the
        // object moves, later spawns follow it.
        Instantiate(enimies[curIndex].enimyPrefab, transform.position, Quaternion.identity);
        // Advancing after the spawn keeps curIndex equal to the number of enemies created. With 13
        // entries, it reaches 13 on the last call, and no further Invokes are queued to read past
        // the end.
        curIndex++;
    }


    /// <summary>
    /// Other code can poll this to tell when every scheduled spawn has happened; it does not track
    /// whether the spawned enemies are still alive.
    /// </summary>
    public bool IsAllGenerated() {
        // Exact equality works because curIndex goes up by one per spawn and stops at the length.
        // For example, with the 36-entry schedule in Scene1_8, this is false up to the 35th spawn
        // and true from the boss spawn onward. It requires enimies to be non-null.
        return curIndex== enimies.Length;
    }
}

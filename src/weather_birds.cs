/*
 * Flies a flock of bird sprites across the gameplay camera view on a repeating random timer. Start
 * parents this object to the gameplay camera, stores a vertical band between 33% and 80% of the
 * viewport height, and schedules the first flight. start_weather places every non-cloud child just
 * off one side of the screen and tweens it to the other side over five seconds. Birds either hold
 * a fixed formation at one height or scatter over the band. Tweens of later children call
 * finished_weather, which schedules the next start_weather, so the cycle runs Start,
 * start_weather, finished_weather, start_weather and so on.
 */
using UnityEngine;

public class world_4_common_script_weather_bird : MonoBehaviour {

   
    /// <summary>
    /// Seconds each bird takes to cross the screen; the wait before the next flight is counted from
    /// when these tweens end.
    /// </summary>
    float TWEEN_TIME = 5.0f;

    /// <summary>
    /// World y at 80% and 33% of the viewport height, computed once in Start; every bird's height
    /// is drawn from between them.
    /// </summary>
    float m_top_range;
    float m_bottom_range;

    void Start()
    {
        // Parenting to the gameplay camera keeps the flock object moving with the view, and
        // start_weather reads transform.localPosition.y relative to it.
        transform.parent = game_manager.current_level_manager.gameplay_camera_object.transform;

        m_top_range = common_script_camera.instance.camera.ViewportToWorldPoint(new Vector3(0.0f, 0.8f, 0.0f)).y;
        m_bottom_range = common_script_camera.instance.camera.ViewportToWorldPoint(new Vector3(0.0f, 0.33f, 0.0f)).y;

        // The first flight begins at a random time within 30 seconds of Start.
        Invoke("start_weather", Random.Range(0.0f, 30.0f));

    }

    public void start_weather()
    {
        //we go left or right
        int direction = (Random.Range(0,1000) < 500) ? 1 : -1;


        //do they move as a group
        int down_up = (Random.Range(0,1000) < 500) ? 1 : -1;


        // Counts only non-cloud children, because clouds are skipped before the increment; it
        // picks each bird's formation slot and which birds call finished_weather.
        int index = 0;

        // Formation height is a random y in the band plus this object's offset from the camera;
        // the scattered branch redraws it for each bird.
        float t_y = Random.Range(m_bottom_range, m_top_range) + transform.localPosition.y;
        // The camera's current y is added to every start height so the birds appear relative to
        // the present view.
        float g_y = common_script_camera.instance.camera.transform.position.y;


        float start_x, end_x;
        if (down_up == 1)
        {

            // Formation by index: 0 leads at t_y, 1 and 2 sit 32 above and below, 3 sits 64 above
            // and every later bird 64 below. Moving right, the leader goes from x -64 to 960,
            // ranks 1 and 2 from -128 to 896, and ranks 3 and up from -192 to 832, so each travels
            // 1024 units in five seconds and the shape holds.
            foreach (Transform t in transform)
            {

                if (t.name.Contains("cloud")) { continue; }//skip if cloud

                // Back rank, index 3 and later.
                if (index > 2)
                {
                    if (direction == -1)
                    {

                        if (index == 3)
                        {
                            t.position = new Vector3(
                                (960.0f),
                                t_y + g_y + 64.0f,
                                -1.0f);
                            Go.to(t, TWEEN_TIME, new GoTweenConfig().position(new Vector3(-64.0f, t.position.y, -1.0f)));
                        }
                        else
                        {
                            t.position = new Vector3(
                             (960.0f),
                             t_y + g_y - 64.0f,
                             -1.0f);
                            // Only birds after index 3 get a completion callback, so the next
                            // flight is scheduled only when there are at least five non-cloud
                            // children, and each such bird calls finished_weather.
                            Go.to(t, TWEEN_TIME, new GoTweenConfig().position(new Vector3(-64.0f, t.position.y, -1.0f)).onComplete((c) => finished_weather()));
                        }


                        // A negative x scale mirrors the sprite to face left for right-to-left
                        // flight; Vector3.one restores the right-facing default.
                        t.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
                    }
                    else
                    {


                        if (index == 3)
                        {
                            t.position = new Vector3(
                                 (-192.0f),
                                 t_y + g_y + 64.0f,
                                 -1.0f);

                            Go.to(t, TWEEN_TIME, new GoTweenConfig().position(new Vector3(832.0f, t.position.y, -1.0f)));
                        }
                        else
                        {
                            t.position = new Vector3(
                                 (-192.0f),
                                 t_y + g_y - 64.0f,
                                 -1.0f);

                            Go.to(t, TWEEN_TIME, new GoTweenConfig().position(new Vector3(832.0f, t.position.y, -1.0f)).onComplete((c) => finished_weather()));
                        }


                        t.localScale = Vector3.one;
                    }
                }
                else if (index > 0)
                {

                    if (direction == -1)
                    {
                        if (index == 1)
                        {
                            t.position = new Vector3(
                                (896.0f),
                                t_y + g_y + 32.0f,
                                -1.0f);
                        }
                        else
                        {
                            t.position = new Vector3(
                                 (896.0f),
                                 t_y + g_y - 32.0f,
                                 -1.0f);

                        }

                        t.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
                        Go.to(t, TWEEN_TIME, new GoTweenConfig().position(new Vector3(-128.0f, t.position.y, -1.0f)));
                    }
                    else
                    {

                        if (index == 1)
                        {

                            t.position = new Vector3(
                                (-128.0f),
                                t_y + g_y + 32.0f,
                                -1.0f);
                        }
                        else
                        {
                            t.position = new Vector3(
                                (-128.0f),
                                t_y + g_y - 32.0f,
                                -1.0f);
                        }

                        t.localScale = Vector3.one;
                        Go.to(t, TWEEN_TIME, new GoTweenConfig().position(new Vector3(896.0f, t.position.y, -1.0f)));
                    }


                }
                else
                {
                    // Leader, index 0, flies at the base height.
                    if (direction == -1)
                    {
                        t.position = new Vector3(
                            (832.0f),
                            t_y + g_y,
                            -1.0f);

                        t.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
                        Go.to(t, TWEEN_TIME, new GoTweenConfig().position(new Vector3(-192.0f, t.position.y, -1.0f)));
                    }
                    else
                    {
                        t.position = new Vector3(
                            (-64.0f),
                            t_y + g_y,
                            -1.0f);
                        t.localScale = Vector3.one;
                        Go.to(t, TWEEN_TIME, new GoTweenConfig().position(new Vector3(960.0f, t.position.y, -1.0f)));
                    }

                }
                // Starting each bird on a random frame from 0 to 2 (the int Range excludes 3)
                // keeps their wing beats out of step.
                t.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(Random.Range(0, 3));
                ++index;
            }

        }
        else
        {

            // Each bird gets its own height and random start and end x within 128-unit strips off
            // each edge. Distances therefore run from 896 to 1152 units in the same five seconds,
            // so speeds differ.
            foreach (Transform t in transform)
            {
                if (t.name.Contains("cloud")) { continue; }//skip if cloud


                //they each have their own wave
                t_y = Random.Range(m_bottom_range, m_top_range) + transform.localPosition.y;

                if (direction == -1)
                {
                    start_x = Random.Range(832.0f, 960.0f);
                    end_x = Random.Range(-192.0f, -64.0f);


                    t.position = new Vector3(start_x,
                                t_y + g_y,
                                -1.0f);
                    t.localScale = new Vector3(-1.0f, 1.0f, 1.0f);

                    // Same rule as the formation: birds past index 3 trigger finished_weather.
                    if (index > 3)
                    {
                        Go.to(t, TWEEN_TIME,
                        new GoTweenConfig()
                            .position(new Vector3(end_x, t.position.y, -1.0f))
                            .onComplete((c) => finished_weather())
                        );
                    }
                    else
                    {
                        Go.to(t, TWEEN_TIME,
                        new GoTweenConfig()
                            .position(new Vector3(end_x, t.position.y, -1.0f))
                        );

                    }

                }
                else
                {
                    start_x = Random.Range(-192.0f, -64.0f);
                    end_x = Random.Range(832.0f, 960.0f);

                    t.position = new Vector3(start_x,
                                t_y + g_y,
                                -1.0f);

                    t.localScale = Vector3.one;
                    if (index > 3)
                    {
                        Go.to(t, TWEEN_TIME,
                        new GoTweenConfig()
                            .position(new Vector3(end_x, t.position.y, -1.0f))
                            .onComplete((c) => finished_weather())
                        );
                    }
                    else
                    {
                        Go.to(t, TWEEN_TIME,
                        new GoTweenConfig()
                            .position(new Vector3(end_x, t.position.y, -1.0f))
                        );

                    }
                }


                t.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(Random.Range(0, 3));
                ++index;
            }



        }

    }

    /// <summary>
    /// Runs when a tracked tween completes; the next flight waits 20 to 30 seconds.
    /// </summary>
    void finished_weather()
    {
        Invoke("start_weather", Random.Range(20.0f, 30.0f));
    }
}

/*
 * Checks single features through the Play base and the host's command strings: HUD texts and the
 * gutter guard, the options panel and arrow keys, skills and MP, the death blow, missions, touch
 * input, pin and pointer effects, and several scripts in a Sky scene the test builds itself. Each
 * test starts from the engine reset by Play's constructor. Objects are read through Get, Text and
 * Shown, where Shown is true only when GameObject.Find returns the object.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PartTests : Play
{
    [Fact]
    public void Hud_shows_round_combo_score_marks_and_mp_and_the_gutter_guard_ends_the_turn()
    {
        StartGame();
        Assert.Equal("Round1", Text("Round"));
        Assert.Equal("MP:100", Text("MPText"));
        Assert.Equal("", Text("Combo"));
        // Three pins give "3 Combo" but no mark. After the turn the other 7 make a spare, and
        // round 2's 15 are a strike. The score reads 10 at first and 40 after the turn, as the
        // post-spare 15 count twice.
        Do("knock 3", "wait 0.1");
        Assert.Equal("3 Combo", Text("Combo"));
        Assert.False(Shown("Strike") || Shown("Spare"));
        Do("wait 4", "knock 7", "wait 0.1");
        Assert.True(Shown("Spare"));
        Do("wait 4", "knock 15", "wait 0.1");
        Assert.Equal("Round2", Text("Round"));
        Assert.Equal("UserScore : 10", Text("Score"));
        Assert.True(Shown("Strike"));
        Do("wait 4");
        Assert.False(Shown("Strike"));
        Assert.Equal("UserScore : 40", Text("Score"));

        Assert.False(Shown("Gutter"));
        // With the gutter guard on, throwCount changes between 1.9 s and 2.1 s after the release
        // instead of near 4 s.
        Do("click gutter");
        Assert.True(Shown("Gutter"));
        Do("down 640 300", "drag 1000 300", "up", "wait 1.9");
        Assert.Equal(0, Get<GameParameter>().throwCount);
        Do("wait 0.2");
        Assert.Equal(1, Get<GameParameter>().throwCount);
    }

    [Fact]
    public void Options_set_the_power_and_height_and_the_arrows_change_them_while_closed()
    {
        StartGame();
        GameParameter game = Get<GameParameter>();
        Do("key Escape");
        Assert.True(Shown("Option"));
        // On the open panel, a press at y 420 sets height 0.5 and one at x 416 sets power 125,
        // which also shows as a GUI label.
        Do("down 640 420", "up");
        Assert.Equal(0.5f, game.HeightScrollPercentage, 0.001f);
        Do("down 416 220", "up");
        Assert.Equal(125, game.PlayerPower, 0.01f);
        Assert.Contains("PlayerPower:125", GUI.labels);
        Do("click close");
        Assert.False(Shown("Option"));
        // Holding RightArrow 1 s raises power from 125 to 185 (60 per second). UpArrow for 0.5 s
        // raises height from 0.5 to 0.8 (0.6 per second).
        Do("key RightArrow 1", "key UpArrow 0.5");
        Assert.Equal(185, game.PlayerPower, 0.01f);
        Assert.Equal(0.8f, game.HeightScrollPercentage, 0.001f);
        Do("click menu");
        Assert.True(Shown("Option"));
    }

    [Fact]
    public void Skills_cost_mp_act_on_the_throw_and_clear_at_the_next_round()
    {
        StartGame();
        SkillManager skills = Get<SkillManager>();
        HealthController mp = Get<HealthController>();
        BallController controller = Get<BallController>();
        GameObject main = controller.selectedBallObj;
        // Costs are 15, 20 and 30, so using all three takes MP from 100 to 100 - 65 = 35. Cut-in 3
        // is gone within 1.1 s.
        Assert.Equal(new[] { "15", "20", "30" }, new[] { Text("giantCost"), Text("splitCost"), Text("rapidCost") });
        Assert.All(new[] { "giant", "split", "rapid" }, slot => Assert.NotNull(GameObject.Find(slot).GetComponent<Image>().sprite));
        Do("click giant", "click split", "click rapid");
        Assert.Equal(35, mp.GetHPValue());
        Assert.True(skills.GetSkillFrag(0) && skills.GetSkillFrag(1) && skills.GetSkillFrag(2));
        Assert.True(Shown("CutIn3"));
        Do("wait 1.1");
        Assert.False(Shown("CutIn3"));

        // After the throw the main ball has mass 20 and bachibachi shows. The list holds four
        // balls: the two after main move at 0.002 times the force on z, and the last waits at
        // (0,5,-9) as the new selected ball.
        Do("down 640 300", "drag 640 330", "up");
        Assert.Equal(20, main.GetComponent<Rigidbody>().mass);
        Assert.True(Shown("bachibachi"));
        var balls = controller.GetBallList();
        Assert.Equal(4, balls.Count);
        Assert.All(balls.Skip(1).Take(2), ball => Assert.Equal(controller.GetForce().z * 0.002f, ball.GetComponent<Rigidbody>().velocity.z, 0.001f));
        Assert.Equal(new Vector3(0, 5, -9), balls[3].transform.position);
        Assert.Same(balls[3], controller.selectedBallObj);

        // After the turn only the main ball remains, with mass 10, and every skill flag is
        // cleared.
        Do("knock 10", "wait 4.2");
        Assert.Equal(new[] { main }, controller.GetBallList());
        Assert.Null(GameObject.Find("Ball(Clone)"));
        Assert.Equal(10, main.GetComponent<Rigidbody>().mass);
        Assert.False(Shown("bachibachi") || skills.GetSkillFrag(0) || skills.GetSkillFrag(1) || skills.GetSkillFrag(2));

        // MP reads from the first live slider. At 10, below giant's cost of 15, the click changes
        // neither the flag nor the MP.
        Get<Slider>().value = 10;
        Do("click giant");
        Assert.False(skills.GetSkillFrag(0));
        Assert.Equal(10, mp.GetHPValue());
    }

    [Fact]
    public void Death_blow_spends_its_mp_once_per_credit()
    {
        Load("Game");
        // The first death blow takes 30 MP (100 to 70) and uses up the credit, so the second click
        // changes nothing and raises no error.
        Do("click deathblow");
        Assert.Equal(70, Get<HealthController>().GetHPValue());
        Assert.Equal(0, Get<GameParameter>().DeathBlowCredit);
        Do("click deathblow");
        Assert.Equal(70, Get<HealthController>().GetHPValue());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A_met_mission_opens_the_next_one_after_the_turn()
    {
        StartGame();
        // One pin meets the first mission. The next mission's text is set only after the turn
        // ends, and a press keeps its widget hidden.
        Do("knock 1");
        Assert.False(Shown("MissionWidget"));
        Do("wait 4.2");
        Assert.Equal("ピンを5本倒せ!!", Text("Mission"));
        Do("down 640 300");
        Assert.False(Shown("MissionWidget"));
    }

    [Fact]
    public void A_touch_swipe_throws_on_a_phone()
    {
        Application.isMobilePlatform = true;
        StartGame();
        Do("touch down 640 300", "touch drag 640 400", "touch up");
        Vector3 velocity = GameObject.Find("MainBall").GetComponent<Rigidbody>().velocity;
        Assert.Equal(0, velocity.x);
        // The swipe is 100 pixels straight up, so x stays 0, and the expected z speed works out to
        // 100 * 150 * 0.02 / 10 = 3.
        Assert.Equal(100 * 150 * 0.02f / 10, velocity.z, 0.001f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Game_effects_follow_the_pointer_the_pins_and_the_helper()
    {
        StartGame();
        Assert.Equal(new Vector3(0, 0, 100), Get<GameParameter>().UserHelperPower);
        Func<Transform[]> sparks = () => Host.Live<Transform>().Where(t => t.name == "Spark(Clone)").ToArray();
        // A press at 640,360 makes four sparks, the first at (0,8,-12). Releasing adds none within
        // 0.05 s.
        Do("down 640 360", "wait 0.05");
        Assert.Equal(4, sparks().Length);
        Assert.Equal(new Vector3(0, 8, -12), sparks()[0].position);
        Do("up", "wait 0.05");
        Assert.Equal(4, sparks().Length);

        pinScript pin = Get<pinScript>();
        GameObject effect = pin.GetComponentsInChildren<Transform>(true).First(t => t.name == "PinEffect").gameObject;
        // A pin touching the lane leaves its PinEffect off, while the ball hit made by knock turns
        // it on.
        Host.Collide(pin.gameObject, GameObject.Find("Lane_comp"));
        Assert.False(effect.activeSelf);
        Do("knock 1");
        Assert.True(effect.activeSelf);
    }

    [Fact]
    public void Other_effects_fly_turn_play_and_outlive_a_scene()
    {
        Load("First");
        Host.Frame();
        // Both objects are still present once First has moved on to rule. On Title the logo turns
        // 31 degrees in 0.5 s.
        Assert.True(Shown("SkillDatabase") && Shown("ImmortalObject"));
        Load("Title");
        Host.Run(0.5f);
        Assert.Equal(31, Vector3.Angle(Vector3.forward, GameObject.Find("Logo").transform.rotation * Vector3.forward), 0.01f);

        // The Sky scene puts a pinSpawner at z 100 for the missile to steer toward. It also holds
        // a plane and an audio object carrying a "fire" clip.
        Host.Scenes["Sky"] = () =>
        {
            new GameObject("pinSpawner").transform.position = new Vector3(0, 0, 100);
            GameObject missile = new GameObject("Missile");
            missile.transform.rotation = Quaternion.Euler(0, 90, 0);
            Scenes.Set(missile.AddComponent<HomingMissile>(), "rigidBody", missile.AddComponent<Rigidbody>(), "effect", Host.Prefab("Blast"));
            GameObject plane = new GameObject("Plane");
            Scenes.Set(plane.AddComponent<PlaneController>(), "rigidBody", plane.AddComponent<Rigidbody>());
            GameObject audio = new GameObject("Audio");
            audio.AddComponent<AudioSource>().clip = new AudioClip { name = "fire" };
            audio.AddComponent<AudioManager>();
            audio.AddComponent<AudioManagerEx>();
        };
        Load("Sky");
        Transform missileAt = GameObject.Find("Missile").transform;
        // After 1 s the missile flies at speed 50 and, though it started turned 90 degrees, points
        // within 80 degrees of the spawner.
        Host.Run(1);
        Vector3 velocity = missileAt.GetComponent<Rigidbody>().velocity;
        Assert.Equal(50, Mathf.Sqrt(velocity.x * velocity.x + velocity.y * velocity.y + velocity.z * velocity.z), 0.01f);
        Assert.True(Vector3.Angle(missileAt.rotation * Vector3.forward, new Vector3(0, 0, 100) - missileAt.position) < 80);
        // The hit position is kept before the frame so the Blast clone can be compared with it
        // once the missile is gone.
        Host.Collide(missileAt.gameObject, new GameObject("Wall"));
        Vector3 hit = missileAt.position;
        Host.Frame();
        Assert.False(Shown("Missile"));
        Assert.Equal(hit, GameObject.Find("Blast(Clone)").transform.position);

        Transform plane = GameObject.Find("Plane").transform;
        // W held 1 s gives a z speed of 12. UpArrow for 0.5 s pitches the plane 30 degrees, and
        // Space for 0.5 s then turns its up axis 29 degrees.
        Do("key W 1");
        Assert.Equal(12, plane.GetComponent<Rigidbody>().velocity.z, 0.01f);
        Do("key UpArrow 0.5");
        Assert.Equal(30, Vector3.Angle(Vector3.forward, plane.rotation * Vector3.forward), 0.01f);
        Quaternion tilted = plane.rotation;
        Do("key Space 0.5");
        Assert.Equal(29, Vector3.Angle(tilted * Vector3.up, plane.rotation * Vector3.up), 0.01f);

        // Console output is captured and restored before the assert, so a failure leaves later
        // output intact. The expected text shows the clip played once by each manager.
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        GameObject.Find("Audio").GetComponent<AudioManager>().Play();
        AudioManagerEx.Play();
        Console.SetOut(console);
        Assert.Equal("PlayOneShot fire\nPlayOneShot fire\n", output.ToString());
    }
}

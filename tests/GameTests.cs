/*
 * Plays whole-game runs through the Play base. Each test loads a scene and drives it with the same
 * text commands the console host reads, then checks the scene name, texts, ball physics, pin
 * counts and score. Every test begins from the engine reset in Play's constructor. Throw chains a
 * fast upward flick, a knock of up to N standing pins and a five-second wait, which the tests use
 * to finish one turn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
    [Fact]
    public void Scenes_follow_the_buttons()
    {
        Load("First");
        // Load already ran one frame, and one more is needed before Host.Scene reports rule.
        Host.Frame();
        Assert.Equal("rule", Host.Scene);
        Do("click start");
        Assert.Equal("Title", Host.Scene);
        Do("click rule");
        Assert.Equal("rule", Host.Scene);
        Do("click start", "click play");
        Assert.Equal("Game", Host.Scene);
        Do("click menu", "click quit");
        Assert.Equal("Title", Host.Scene);

        // Each pass starts a fresh Game scene and calls ShowResult directly, so the result panel's
        // retry and title buttons are reached without playing ten rounds.
        foreach (var (button, scene) in new[] { ("retry", "Game"), ("title", "Title") })
        {
            Load("Game");
            Get<UIController>().ShowResult("rounds", "total");
            Do("click " + button);
            Assert.Equal(scene, Host.Scene);
        }
    }

    [Fact]
    public void Intro_moves_the_camera_then_opens_the_stage_and_wakes_the_ball()
    {
        Load("Game");
        // The camera starts near height 20, is near 14 at 1.25 s and rests exactly at 8 by 2.55 s,
        // when the stage info and player appear and the intro goes; StartGame's 2.6 s wait relies
        // on this timing.
        Assert.Equal(20, Camera.main.transform.position.y, 0.2f);
        Assert.False(Shown("Player"));
        Host.Run(1.25f);
        Assert.Equal(14, Camera.main.transform.position.y, 0.2f);
        Assert.False(Shown("StageInfo"));
        Host.Run(1.3f);
        Assert.Equal(8, Camera.main.transform.position.y, 0.001f);
        Assert.True(Shown("StageInfo") && Shown("Player"));
        Assert.False(Shown("Intro"));
    }

    [Fact]
    public void Stage_information_shows_the_round_and_pins_until_time_or_a_click()
    {
        StartGame();
        Assert.Equal("Stage 1", Text("Stage"));
        Assert.Equal("10ピン", Text("Pins"));
        // At 3.1 s the stage info has timed out, while after a cleared rack a press hides it at
        // once.
        Host.Run(3.1f);
        Assert.False(Shown("StageInfo"));

        Throw(10);
        Assert.Equal("Stage 2", Text("Stage"));
        Assert.Equal("15ピン", Text("Pins"));
        Do("down 640 300");
        Assert.False(Shown("StageInfo"));
    }

    [Fact]
    public void A_fast_flick_throws_and_a_slow_one_lets_the_player_throw_again()
    {
        StartGame();
        Rigidbody ball = GameObject.Find("MainBall").GetComponent<Rigidbody>();
        // The x offset follows the drag from the press point: 700 - 640 = 60 pixels gives 0.6, and
        // later 910 - 900 = 10 gives 0.1, so the screen centre plays no part. Meanwhile z stays at
        // the start line, -9.
        Do("down 640 300", "drag 700 305");
        Assert.Equal(0.6f, ball.position.x, 0.001f);
        Assert.Equal(-9, ball.position.z);
        // Only 5 pixels of upward movement counts as slow, so after release the ball has no
        // forward speed and another flick is allowed.
        Do("up", "wait 0.5");
        Assert.Equal(0, ball.velocity.z);
        Do("down 900 300", "drag 910 300");
        Assert.Equal(0.1f, ball.position.x, 0.001f);
        Do("drag 960 300");
        Assert.Equal(0.6f, ball.position.x, 0.001f);
        Do("up", "wait 0.5");

        // 30 pixels upward within one frame counts as fast and gives a z speed of 60. After that,
        // a further drag moves neither x nor the speed.
        Do("down 640 300", "drag 640 330", "up", "wait 0.1");
        Assert.Equal(60, ball.velocity.z, 0.01f);
        Do("down 640 300", "drag 700 330");
        Assert.Equal(0, ball.position.x);
        Assert.Equal(60, ball.velocity.z, 0.01f);

        // held through the intro, let go as the ball appears
        Load("Game");
        Do("down 640 300");
        // Frames run until Player appears, so the release lands on the first frame the ball is
        // shown. The only check is that no exception was recorded.
        while (!Shown("Player"))
        {
            Host.Frame();
        }
        Do("up");
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Pins_stand_in_growing_racks_fall_and_are_cleared_for_the_second_throw()
    {
        StartGame();
        pinSpawner spawner = Get<pinSpawner>();
        pinScript[] pins = spawner.GetComponentsInChildren<pinScript>();
        Assert.Equal(10, pins.Length);
        // Ten pins on four distinct z values, so the rack has four rows.
        Assert.Equal(4, pins.Select(p => p.transform.position.z).Distinct().Count());

        // Two pins tip over from the knock, pin 9 is pushed 30 along z and pin 8 only 1. The
        // spawner then counts 2 + 1 = 3 down and 7 standing, so a far move counts as fallen and a
        // small one does not.
        Do("knock 2");
        pins[9].transform.position += new Vector3(0, 0, 30);
        pins[8].transform.position += new Vector3(0, 0, 1);
        Host.Frame();
        Assert.Equal(3, spawner.GetCollapsedPins());
        Assert.Equal(7, spawner.GetStandPins());
        // throwCount changes between 3.9 s and 4.1 s, which is why Throw waits 5 s.
        Host.Run(3.9f);
        Assert.Equal(0, Get<GameParameter>().throwCount);
        Host.Run(0.2f);
        Assert.Equal(1, Get<GameParameter>().throwCount);
        Host.Frame();
        // Fallen pins are removed for the second throw, leaving 7, and pins 7 and 8 are expected
        // to share a z again.
        Assert.Equal(7, spawner.GetComponentsInChildren<pinScript>().Length);
        Assert.Equal(pins[7].transform.position.z, pins[8].transform.position.z);

        // Clearing each rack brings a larger one: 10, then 15, then 21.
        Throw(7);
        Assert.Equal(15, spawner.GetComponentsInChildren<pinScript>().Length);
        Throw(15);
        Assert.Equal(21, spawner.GetComponentsInChildren<pinScript>().Length);
    }

    [Fact]
    public void Strikes_and_spares_add_their_bonus_and_the_result_shows_every_round()
    {
        StartGame();
        GameParameter game = Get<GameParameter>();
        // Traced scores: the round 1 strike gives 10. Round 2's 15 count twice (10 + 30 = 40). In
        // round 3, after two strikes, 5 counts three times (55), and the spare-making 16 counts
        // twice (87). After that spare, round 4's 3 counts twice (93), and 0 adds nothing.
        Throw(10);
        Assert.Equal(10, game.UserScore);
        Assert.Equal(100, Get<HealthController>().GetHPValue());
        Do("click giant");
        Throw(15);
        Assert.Equal(40, game.UserScore);
        Assert.Equal(95, Get<HealthController>().GetHPValue());
        Throw(5);
        Assert.Equal(55, game.UserScore);
        Throw(16);
        Assert.Equal(87, game.UserScore);
        Throw(3);
        Assert.Equal(93, game.UserScore);
        Throw(0);
        Assert.Equal(93, game.UserScore);
        Assert.False(Shown("Result"));
        // Knock takes at most N standing pins, so Throw(100) clears each rack: rounds 5 to 10 are
        // strikes of 36 to 91 pins.
        for (int round = 5; round <= 10; round++)
        {
            Throw(100);
        }
        Assert.Equal("Round1  : 10\nRound2  : 15\nRound3  : 21\nRound4  : 3\nRound5  : 36\nRound6  : 45\nRound7  : 55\nRound8  : 66\nRound9  : 78\nRound10 : 91", Text("Rounds"));
        Assert.Equal("AllScore : " + game.UserScore, Text("Total"));
        // Round 5, after an open round, adds its 36 once. Round 6, after one strike, adds 45
        // twice. Rounds 7 to 10, after two or more strikes, add theirs three times.
        Assert.Equal(93 + 36 + (45 + 45) + (55 + 55 * 2) + (66 + 66 * 2) + (78 + 78 * 2) + (91 + 91 * 2), game.UserScore);
    }
}

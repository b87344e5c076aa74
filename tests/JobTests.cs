/*
 * Drives the game's scripts through GameScene lines, each naming a frame count and the buttons
 * held or axes set over those frames, then checks positions, labels, vitals and sounds. The
 * assertions treat a line of N frames as N/60 seconds: 150 frames give 150/60·2 fatigue, and 1440
 * frames pass one day. Sounds are checked through console output, since AudioSource prints a '♪
 * name' line for each sound started. Several tests build more than one scene in turn and read the
 * scripts' static fields directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its scene in static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One short test a job of JOBS.md, each through the start's scene and input lines, with the
/// rules and branches that the job rests on beside it.</summary>
public class JobTests
{
    /// <summary>
    /// Holds everything written to Console.Out during a test; Played counts lines in it, and a test
    /// may clear its builder to count only what follows.
    /// </summary>
    private readonly StringWriter _printed = new StringWriter();

    /// <summary>
    /// xUnit makes a new instance for each test, so each test starts with an empty capture.
    /// </summary>
    public JobTests() => Console.SetOut(_printed);

    /// <summary>
    /// Play starts from a newly built scene; Run goes on with an existing one, so its state carries
    /// over between lines.
    /// </summary>
    private static GameScene Play(params string[] lines) => Run(GameScene.Build(), lines);

    private static GameScene Run(GameScene game, params string[] lines)
    {
        foreach (string line in lines) game.Run(line);
        return game;
    }

    /// <summary>
    /// The product standing under the first spawn point of a shelf, such as the first beer.
    /// </summary>
    private static Consumeable OnShelf(Transform[] points) => points[0].GetChild(0).GetComponent<Consumeable>();

    private static Animator AnimatorOf(Component c) => c.GetComponent<Animator>();

    /// <summary>
    /// Calls the frame loop directly at 1/30 s a frame with no new input, so a test can check that
    /// half as many frames cover the same second of play as the lines do.
    /// </summary>
    private static void RunAt30Fps(int frames)
    {
        for (int i = 0; i < frames; i++) PlayerLoop.RunFrame(1 / 30f);
    }

    /// <summary>
    /// Lines are trimmed before comparing, so the indented output of Play and PlayOneShot matches,
    /// while a sound whose name only contains this one does not count.
    /// </summary>
    private int Played(string sound) => _printed.ToString().Split('\n').Count(l => l.Trim() == "♪ " + sound);

    [Fact]
    public void Look_TurnsBodyPitchesCameraClampedAndLocksCursor()
    {
        GameScene game = Play("20 Mouse X=1");
        // Yaw taken from the forward vector: 20 frames at Mouse X=1 are expected to turn the body
        // 30 degrees, 1.5 degrees a frame.
        Assert.Equal(30, MathF.Atan2(game.player.transform.forward.x, game.player.transform.forward.z) * 180 / MathF.PI, 1);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // Pitching up 100 frames and down 60 must end level, which holds only if the upward pitch
        // was clamped to what 60 frames undo; unclamped, 40 frames of upward pitch would remain.
        game.Run("100 Mouse Y=1");
        game.Run("60 Mouse Y=-1");
        Assert.Equal(0, game.playerCamera.transform.forward.y, 3);
    }

    [Fact]
    public void Movement_WalksJumpsFallsAndCrouches()
    {
        GameScene game = Play("20 Mouse X=1", "60 Vertical=1");
        // 60 frames forward along the 30-degree heading are expected at x 1.5 and z 2.6, which are
        // 3·sin30 and 3·cos30, three units in one second.
        Assert.Equal(1.5f, game.player.transform.position.x, 2);
        Assert.Equal(2.6f, game.player.transform.position.z, 2);
        Assert.True(PLAYER_Movement.instance.isMoving);
        // A single frame holding Jump, with no forward input, already reports the player as not
        // moving.
        game.Run("1 Jump");
        Assert.False(PLAYER_Movement.instance.isMoving);
        // 20 frames after the jump the player should be between 0.8 and 1.1 high, and 40 frames
        // after a second jump back on the ground.
        game.Run("20");
        Assert.InRange(game.player.transform.position.y, 0.8f, 1.1f);
        game.Run("1 Jump");
        game.Run("40");
        Assert.Equal(0, game.player.transform.position.y, 3);

        CharacterController controller = game.player.GetComponent<CharacterController>();
        // A Crouch press lowers the camera over the next frames and moves the controller's centre
        // from 1 to 0.5.
        game.Run("1 Crouch");
        game.Run("120");
        Assert.InRange(game.playerCamera.transform.localPosition.y, 1, 2);
        Assert.Equal(0.5f, controller.center.y, 3);
        Vector3 crouched = game.player.transform.position;
        game.Run("60 Vertical=1");
        // Crouched, 60 frames forward cover 1.5 units, half the standing 3.
        Assert.Equal(1.5f, (game.player.transform.position - crouched).magnitude, 2);
        // A second press stands up at once: camera 2.5, centre 1 and height 2 are expected exactly
        // after one frame.
        game.Run("1 Crouch");
        Assert.Equal(2.5f, game.playerCamera.transform.localPosition.y);
        Assert.Equal(1, controller.center.y);
        Assert.Equal(2, controller.height);

        // With holdCrouch the crouch lasts only while Crouch is held: the first frame without it
        // restores the centre to 1.
        PLAYER_Movement.instance.holdCrouch = true;
        game.Run("60 Crouch");
        Assert.Equal(0.5f, controller.center.y, 2);
        game.Run("1");
        Assert.Equal(1, controller.center.y);
    }

    [Fact]
    public void Aim_ShowsLabelOnSizedBackgroundAndHidesIt()
    {
        // The first frame already aims at a beer. The background is the text's preferred size plus
        // 20 each way: "'BUY' Beer" has 10 characters and one line, so 100 + 20 by 30 + 20.
        GameScene game = Play("1");
        Assert.True(game.interactionUI.activeSelf);
        Assert.Equal("'BUY' Beer", game.label.text);
        Vector2 size = GameObject.Find("InteractionUI_Background").GetComponent<RectTransform>().sizeDelta;
        Assert.Equal(game.label.preferredWidth + 20, size.x);
        Assert.Equal(game.label.preferredHeight + 20, size.y);
        // 200 frames at 1.5 degrees turn 300 degrees, away from anything to interact with, and the
        // label hides.
        game.Run("200 Mouse X=1");
        Assert.False(game.interactionUI.activeSelf);

        // Something on the interaction layer with no Interactable hides the label, and aiming goes on.
        game = Play();
        // One unit ahead at height 2.5, the camera's standing height, the wall lies across the
        // first aim and is hit before the beer.
        GameObject wall = new GameObject("Wall") { layer = GameScene.InteractableLayer };
        wall.AddComponent<BoxCollider>().size = new Vector3(1, 1, 0.1f);
        wall.transform.position = new Vector3(0, 2.5f, 1);
        game.Run("1");
        Assert.False(game.interactionUI.activeSelf);
        // An inactive wall is out of the aim again, so the beer's label comes back on the next
        // frame.
        wall.SetActive(false);
        game.Run("1");
        Assert.Equal("'BUY' Beer", game.label.text);
    }

    [Fact]
    public void Buy_SpendsMoneyWithSoundAndNeedsEnoughMoney()
    {
        // Buying the beer costs 4 of the starting 10, plays the register once and drops the 'BUY'
        // prompt from the label.
        GameScene game = Play("1 Interaction");
        Assert.Equal(1, Played("cash register"));
        Assert.Equal(6, Vitals._money);
        Assert.Equal("Beer", game.label.text);
        Assert.True(Shop.productIsBought);

        // A 30-degree turn aims at the next product; its price is the 6 left, and money at 0 turns
        // the money text red.
        game.Run("20 Mouse X=1");
        game.Run("1 Interaction");
        Assert.Equal(0, Vitals._money);
        Assert.Equal(Color.red, game.vitals.moneyText.color);
        // With no money a further buy fails without a sound: still two register sounds, and the
        // water stays unbought with its prompt.
        game.Run("20 Mouse X=1");
        game.Run("1 Interaction");
        Assert.Equal(2, Played("cash register"));
        Assert.False(OnShelf(game.shop.waterSpawnPoints).isBought);
        Assert.Equal("'BUY' Water", game.label.text);
    }

    [Fact]
    public void HoldChargeThrow_ThrowsWithTheChargeReachedAndOnlyBoughtItems()
    {
        // Action before buying leaves the hand empty, since only bought items can be taken.
        GameScene game = Play("1 Action");
        Assert.Equal(0, game.hand.transform.childCount);

        Consumeable beer = OnShelf(game.shop.beerSpawnPoints);
        game.Run("1 Interaction");
        game.Run("1 Action");
        Assert.Equal(game.hand.transform, beer.transform.parent);
        // After turning away, 60 frames of Alt Action charge about 200, so the charge rises 200 a
        // second; the slider is expected one frame's 200/60 behind the charge.
        game.Run("200 Mouse X=1");
        game.Run("60 Alt Action");
        Assert.InRange(beer.chargeLevel, 195, 201);
        Assert.Equal(beer.chargeLevel - 200 / 60f, game.charge.value, 2);
        Assert.Equal(300, game.charge.GetComponent<RectTransform>().sizeDelta.x);
        // 120 more frames would pass 500, but the charge stops there.
        game.Run("120 Alt Action");
        Assert.Equal(500, beer.chargeLevel);
        // The hand's direction is read before the throw, since the throw's velocity is checked
        // against it.
        Vector3 forward = game.hand.transform.forward;
        // Releasing Alt Action in the same frame as pressing Action throws: the beer leaves the
        // hand, its charge resets, and its x velocity is forward.x · 500 · 0.02.
        game.Run("1 Alt Action, Action");
        Assert.Null(beer.transform.parent);
        Assert.Equal(0, beer.chargeLevel);
        Assert.Equal(forward.x * 500 * 0.02f, beer.rb.velocity.x, 3);
        // The charge bar is emptied one frame after the throw.
        game.Run("1");
        Assert.Equal(0, game.charge.GetComponent<RectTransform>().sizeDelta.x);
    }

    [Fact]
    public void Drink_AppliesVitalsEachFrameThenDropsTheEmptyBottle()
    {
        // Buy, take, then Interaction with the bottle in hand starts drinking: one drinking sound,
        // a looping drink source, the hand animator's isConsuming and interaction turned off.
        GameScene game = Play("1 Interaction", "1 Action", "1 Interaction");
        Consumeable beer = game.hand.transform.GetChild(0).GetComponent<Consumeable>();
        Assert.Equal(1, Played("drinking"));
        Assert.True(game.sfx.drinkAS.isPlaying);
        Assert.True(AnimatorOf(game.hand.transform).GetBool("isConsuming"));
        Assert.False(Interaction.instance.canInteract);
        // Interaction is off while drinking, so aiming at the next product and pressing
        // Interaction buys nothing and money stays 6. After about 60 frames thirst is down 3 from
        // 12 and alcohol up 3, 0.05 each a frame.
        Run(game, "20 Mouse X=1", "1 Interaction", "39");
        Assert.Equal(6, Vitals._money);
        Assert.Equal(12 - 60 * 0.05f, Vitals._thirst, 1);
        Assert.Equal(60 * 0.05f, Vitals._alcohol, 1);
        // 200 frames later the drink has ended: one burp, the loop stopped, the flag cleared,
        // interaction back on, and the empty bottle dropped with its floor sound.
        game.Run("200");
        Assert.Equal(1, Played("burp"));
        Assert.False(game.sfx.drinkAS.isPlaying);
        Assert.False(AnimatorOf(game.hand.transform).GetBool("isConsuming"));
        Assert.True(Interaction.instance.canInteract);
        Assert.True(beer.isEmpty);
        Assert.Equal(1, Played("empty bottle hits the floor"));

        // The empty bottle, picked up from the floor, can't be drunk again.
        game.Run("48 Mouse Y=-1");
        Assert.Equal("Beer is 'EMPTY'", game.label.text);
        game.Run("1 Action");
        game.Run("1 Interaction");
        Assert.Equal(1, Played("drinking"));
        Assert.False(beer.isConsuming);

        // The same second of drinking at 30 frames a second gives the same vitals.
        Play("1 Interaction", "1 Action", "1 Interaction");
        RunAt30Fps(30);
        Assert.Equal(12 - 60 * 0.05f, Vitals._thirst, 1);
    }

    [Fact]
    public void Drink_NonAlcoholicQuenchesAndFeedsWithoutBurpOrAlcohol()
    {
        // A 90-degree turn aims at the juice, which costs 3 (10 to 7); drinking it lowers thirst
        // and hunger but adds no alcohol and plays no burp.
        GameScene game = Play("60 Mouse X=1", "1 Interaction", "1 Action", "1 Interaction", "150");
        Assert.Equal(7, Vitals._money);
        Assert.True(game.juice.isEmpty);
        Assert.InRange(Vitals._thirst, 2, 4.5f);
        Assert.InRange(Vitals._hunger, 9, 10.5f);
        Assert.Equal(0, Vitals._alcohol);
        Assert.Equal(0, Played("burp"));
    }

    [Fact]
    public void Eat_FoodIsBoughtFromTheStartAndEndsInTheTrashBin()
    {
        // The sandwich is taken without a purchase, so money stays 10; after eating, it lies
        // deactivated in the trash bin and no drinking sound has played.
        GameScene game = Play("80 Mouse X=1", "1 Action", "1 Interaction", "70");
        Assert.Equal(10, Vitals._money);
        Assert.Equal(game.trashBin.transform, game.sandwich.transform.parent);
        Assert.False(game.sandwich.gameObject.activeSelf);
        Assert.InRange(Vitals._hunger, 5, 7);
        Assert.InRange(Vitals._thirst, 14.5f, 16);
        Assert.Equal(0, Played("drinking"));

        // 35 frames at 30 a second, the time of the 70 frames above, must give the same hunger
        // range.
        Play("80 Mouse X=1", "1 Action", "1 Interaction");
        RunAt30Fps(35);
        Assert.InRange(Vitals._hunger, 5, 7);
    }

    [Fact]
    public void BottleHitsFloor_GlassBreaksOnlyAtGroundHitPowerAndPlasticNever()
    {
        // Action without a charge only drops the bottle: it sounds once on the floor, does not
        // break and stays active.
        GameScene game = Play("1");
        Consumeable dropped = OnShelf(game.shop.beerSpawnPoints);
        Run(game, "1 Interaction", "1 Action", "200 Mouse X=1", "1 Action", "60");
        Assert.Equal(1, Played("empty bottle hits the floor"));
        Assert.Equal(0, Played("bottle breaks"));
        Assert.True(dropped.gameObject.activeSelf);

        // A throw after 150 frames of charge, capped at 500, breaks the glass bottle: one break
        // sound, the bottle moved to the trash bin and a 'Broken Bottle' clone made.
        game = Play("1");
        Consumeable thrown = OnShelf(game.shop.beerSpawnPoints);
        Run(game, "1 Interaction", "1 Action", "200 Mouse X=1", "150 Alt Action", "1 Alt Action, Action", "60");
        Assert.Equal(1, Played("bottle breaks"));
        Assert.Equal(game.trashBin.transform, thrown.transform.parent);
        Assert.NotNull(GameObject.Find("Broken Bottle(Clone)"));

        // The water is thrown just as hard; clearing the capture first limits the check to the
        // throw and the landing, which must print no sound at all.
        game = Play("40 Mouse X=1");
        Consumeable water = OnShelf(game.shop.waterSpawnPoints);
        Run(game, "1 Interaction", "1 Action", "160 Mouse X=1", "150 Alt Action");
        _printed.GetStringBuilder().Clear();
        Run(game, "1 Alt Action, Action", "60");
        Assert.Null(water.transform.parent);
        Assert.True(water.gameObject.activeSelf);
        Assert.DoesNotContain("♪", _printed.ToString());
    }

    [Fact]
    public void BrokenGlass_SoundsOnTheFloorAndIsClearedAfterFiveSeconds()
    {
        // The break made by a full-strength throw lays down a broken glass object that sounds
        // once.
        GameScene game = Play("1 Interaction", "1 Action", "200 Mouse X=1", "150 Alt Action", "1 Alt Action, Action", "60");
        GameObject glass = GameObject.Find("Broken Bottle(Clone)");
        Assert.Equal(1, Played("broken glass"));
        // 240 frames, four seconds, are not enough; 60 more reach five and the glass is
        // deactivated into the trash bin.
        game.Run("240");
        Assert.True(glass.activeSelf);
        game.Run("60");
        Assert.False(glass.activeSelf);
        Assert.Equal(game.trashBin.transform, glass.transform.parent);
    }

    [Fact]
    public void DoorsAndWindows_ToggleOnlyWhenTheyCanOpen()
    {
        // A 180-degree turn aims at the door, and one Interaction opens it.
        GameScene game = Play("120 Mouse X=1", "1 Interaction");
        Assert.Equal("Door", game.label.text);
        Assert.True(AnimatorOf(game.door).GetBool("isOpen"));
        // The empty frame releases the button: GetButtonDown needs a frame without it, so
        // Interaction held on two lines in a row would be one press.
        game.Run("1");
        game.Run("1 Interaction");
        Assert.False(AnimatorOf(game.door).GetBool("isOpen"));

        // With canOpen false a further press leaves the door closed.
        game.door.canOpen = false;
        game.Run("1");
        game.Run("1 Interaction");
        Assert.False(AnimatorOf(game.door).GetBool("isOpen"));

        // A 30-degree turn on reaches the window, which opens the same way.
        game.Run("20 Mouse X=1");
        game.Run("1 Interaction");
        Assert.Equal("Window", game.label.text);
        Assert.True(AnimatorOf(game.window).GetBool("isOpen"));
    }

    [Fact]
    public void Sleep_AdvancesClockScalesVitalsAndNeverLeavesFatigueBelowZero()
    {
        // 160 frames give 160/60·2 ≈ 5.3 fatigue before sleeping.
        GameScene game = Play("160 Mouse X=1");
        Assert.Equal("Bed", game.label.text);
        float clock = Clock.clockTime, fatigue = Clock.fatigueTime, urine = Vitals._urine, hunger = Vitals._hunger, thirst = Vitals._thirst;
        // One sleep moves the clock 4 hours plus the frame's 1/60 and fatigue down 4 plus that
        // frame's 2/60, while urine, hunger and thirst grow by 4 divided by 2, 2.6 and 2.45.
        game.Run("1 Interaction");
        Assert.Equal(clock + 4 + 1 / 60f, Clock.clockTime, 3);
        Assert.Equal(fatigue - 4 + 2 / 60f, Clock.fatigueTime, 3);
        Assert.Equal(urine + 4 / 2f, Vitals._urine, 2);
        Assert.Equal(hunger + 4 / 2.6f, Vitals._hunger, 2);
        Assert.Equal(thirst + 4 / 2.45f, Vitals._thirst, 2);
        game.Run("1");
        // A second sleep starts from about 1.4 fatigue and would pass below zero, but stops at 0.
        game.Run("1 Interaction");
        Assert.Equal(0, Clock.fatigueTime);
    }

    [Fact]
    public void Grill_ShowsItsLabelAndDoesNothingElse()
    {
        // The grill only shows its label: nothing goes into the hand and no money is spent.
        GameScene game = Play("180 Mouse X=1", "1 Interaction", "1 Action");
        Assert.Equal("Grill", game.label.text);
        Assert.Equal(0, game.hand.transform.childCount);
        Assert.Equal(10, Vitals._money);
    }

    [Fact]
    public void Clock_ShowsTimeCountsDaysAndFatigueFasterMovingOrDrunk()
    {
        // At 2.5 seconds the clock reads 10:xx on day 1, and fatigue has grown 2 a second to 5.
        GameScene game = Play("150");
        Assert.Matches(@"^10:\d\d - Day: 1$", game.clock.clockText.text);
        Assert.Equal(150 / 60f * 2, Clock.fatigueTime, 2);
        // 900 frames are 15 seconds and move the clock 15 hours past midnight to 01:xx on day 2,
        // an hour a second, counting one fatigue day and one shop respawn day.
        game.Run("900");
        Assert.Matches(@"^01:\d\d - Day: 2$", game.clock.clockText.text);
        Assert.Equal(2, Clock.fatigueDay);
        Assert.Equal(1, Clock.shopRespawnDays);

        // A second of walking should give 3.55 fatigue, against 2 standing still.
        Play("60 Vertical=1");
        Assert.Equal(2.55f + 1, Clock.fatigueTime, 2);
        // After drinking has begun, a second adds 6.1 fatigue.
        game = Play("1 Interaction", "1 Action", "1 Interaction", "1");
        float drunk = Clock.fatigueTime;
        game.Run("60");
        Assert.Equal(1 + 5.1f, Clock.fatigueTime - drunk, 2);
    }

    [Fact]
    public void Vitals_LoadRiseWarnAndDrainHealthToDeath()
    {
        // After a second the first slider shows 16 and thirst has risen 0.009 from 12; a second of
        // walking raises it 3.5 times as much.
        GameScene game = Play("60");
        Assert.Equal(16, game.vitals.vitalSliders[0].value);
        Assert.Equal(12 + 0.009f, Vitals._thirst, 4);
        Assert.Equal("10", game.vitals.moneyText.text);
        Assert.Equal(Color.green, game.vitals.moneyText.color);
        game.Run("60 Vertical=1");
        Assert.Equal(12 + 0.009f * 3.5f, Vitals._thirst, 4);

        // After the sandwich, thirst stands at 24 and its bar turns red.
        game = Play("100 Mouse X=1", "1 Action", "1 Interaction", "70");
        Assert.Equal(24, Vitals._thirst);
        Assert.Equal(Color.red, game.vitals.vitalSliderFillImages[1].color);
        // 960 more frames bring health just under 12 with its bar red, and 3000 after that to 0,
        // which disables looking, movement and interaction.
        game.Run("960");
        Assert.InRange(Vitals._health, 11.9f, 12);
        Assert.Equal(Color.red, game.vitals.vitalSliderFillImages[0].color);
        game.Run("3000");
        Assert.Equal(0, Vitals._health);
        Assert.False(PLAYER_Camera.instance.enabled);
        Assert.False(PLAYER_Movement.instance.enabled);
        Assert.False(Interaction.instance.enabled);

        game = Play("1");
        // Damage beyond the health left stops health at 0 and still disables movement.
        game.vitals.TakeDamage(20);
        Assert.Equal(0, Vitals._health);
        Assert.False(PLAYER_Movement.instance.enabled);
    }

    [Fact]
    public void Vitals_PissDrainsUrineAndMoneyIsFlooredAtZeroInRed()
    {
        // After a beer, urine has built up well past 2.
        GameScene game = Play("1 Interaction", "1 Action", "1 Interaction", "200");
        float urine = Vitals._urine;
        Assert.True(urine > 2);
        // Half a second of Piss lowers urine by (2.55 − 0.005)/2, as the expected value is built:
        // 2.55 a second drained less the 0.005 it still rises.
        game.Run("30 Piss");
        Assert.Equal(urine - (2.55f - 0.005f) / 2, Vitals._urine, 2);

        // Spending 20 of the 10 left ends at 0 rather than −10, shown in red.
        game.vitals.SpendMoney(20);
        game.Run("1");
        Assert.Equal(0, Vitals._money);
        Assert.Equal(Color.red, game.vitals.moneyText.color);
    }

    [Fact]
    public void ShopStock_RefillsOnlyEmptiedPointsAfterADayFollowingAPurchase()
    {
        // With daysToRespawn set to 2, the test checks that a day without a purchase counts only
        // 1.
        GameScene game = Play("1");
        game.shop.daysToRespawn = 2;
        Consumeable vodka = OnShelf(game.shop.vodkaSpawnPoints);
        Assert.All(new[] { game.shop.beerSpawnPoints, game.shop.vodkaSpawnPoints, game.shop.waterSpawnPoints },
            points => Assert.False(OnShelf(points).isBought));

        Run(game, "1000");
        Assert.Equal(1, Clock.shopRespawnDays);
        // After buying and taking the beer the count reaches 2 and the beer's point stays empty.
        Run(game, "1 Interaction", "1 Action", "1500");
        Assert.Equal(2, Clock.shopRespawnDays);
        Assert.Equal(0, game.shop.beerSpawnPoints[0].childCount);
        // 1440 frames, one more day, refill the emptied beer point with an unbought beer of 10
        // while the untouched vodka is the same object, and the shop's bought flag is cleared.
        game.Run("1440");
        Consumeable beer = OnShelf(game.shop.beerSpawnPoints);
        Assert.False(beer.isBought);
        Assert.Equal(10, beer.amountToConsume);
        Assert.Same(vodka, OnShelf(game.shop.vodkaSpawnPoints));
        Assert.Equal(1, game.shop.vodkaSpawnPoints[0].childCount);
        Assert.False(Shop.productIsBought);
    }

    [Fact]
    public void Phone_OpensOnVitalsShowsOneAppAndClosesRestoringLook()
    {
        // 'click Map' presses the phone's Map button: the phone opens, looking stops, the cursor
        // is freed, and only the third app shows, with its button text red.
        GameScene game = Play("1 Phone", "click Map");
        Assert.True(AnimatorOf(game.phone).GetBool("isOpen"));
        Assert.False(PLAYER_Camera.instance.enabled);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.Equal(new[] { false, false, true }, game.phone.apps.Select(a => a.activeSelf));
        Assert.Equal(new[] { Color.white, Color.white, Color.red }, game.phone.appButtonsText.Select(t => t.color));
        game.Run("click Quests");
        Assert.Equal(new[] { false, true, false }, game.phone.apps.Select(a => a.activeSelf));
        // Closing the phone gives back looking and the locked cursor; reopening on a later frame
        // shows the first app again.
        game.Run("1 Phone");
        Assert.False(AnimatorOf(game.phone).GetBool("isOpen"));
        Assert.True(PLAYER_Camera.instance.enabled);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        game.Run("1");
        game.Run("1 Phone");
        Assert.Equal(new[] { true, false, false }, game.phone.apps.Select(a => a.activeSelf));
    }

    [Fact]
    public void Lights_CycleEveryFiveSeconds()
    {
        // 300 frames are five seconds; every further five seconds the two lights step through
        // these four states in turn.
        GameScene game = Play("300");
        foreach (var (light0, light1) in new[] { (false, true), (true, false), (false, false), (true, true) })
        {
            game.Run("300");
            Assert.Equal((light0, light1), (game.light0.activeSelf, game.light1.activeSelf));
        }
    }

    [Fact]
    public void Rotation_TurnsTheObjectEveryFrame()
    {
        // One more frame must change the sign's rotation.
        GameScene game = Play("60");
        Quaternion before = game.sign.transform.rotation;
        game.Run("1");
        Assert.NotEqual(before, game.sign.transform.rotation);
    }

    [Fact]
    public void RandomGenerator_PicksOneOfThreeNamesEveryFewFrames()
    {
        GameScene game = Play("1");
        // m_objectName is private, so it is read by reflection; 30 samples four frames apart must
        // all be one of three names and not all the same.
        FieldInfo field = typeof(RandomGenerator).GetField("m_objectName", BindingFlags.Instance | BindingFlags.NonPublic);
        RandomGenerator generator = game.sign.GetComponent<RandomGenerator>();
        string[] names = Enumerable.Range(0, 30).Select(_ => { game.Run("4"); return (string)field.GetValue(generator); }).ToArray();
        Assert.All(names, n => Assert.Contains(n, new[] { "Piss Light 5%", "Piss Strong 9%", "Piss Vodka 66%" }));
        Assert.True(names.Distinct().Count() > 1);
    }

    [Fact]
    public void PlayerPrefsBool_GivesBackWhatWasSetAndDefaultsWhenMissing()
    {
        // GetBool's second argument is the default, used only for a key never set; a stored false
        // wins over a default of true.
        PlayerPrefsBool.SetBool("music", true);
        Assert.True(PlayerPrefsBool.GetBool("music"));
        PlayerPrefsBool.SetBool("music", false);
        Assert.False(PlayerPrefsBool.GetBool("music", true));
        Assert.False(PlayerPrefsBool.GetBool("never set"));
        Assert.True(PlayerPrefsBool.GetBool("never set", true));
    }

    [Fact]
    public void Sounds_StopAllButTheThirdBottleSourceAndEndTheDrinkLoop()
    {
        // In the stub isPlaying is true only for a looping source that was played, so the other
        // sources are made looping and started; StopAudioSource must leave only the third bottle
        // source playing.
        GameScene game = Play("1 Interaction", "1 Action", "1 Interaction");
        AudioSource[] sources = { game.sfx.drinkAS, game.sfx.burpAS, game.sfx.bottleAS1, game.sfx.bottleAS2, game.sfx.bottleAS3, game.sfx.cashRegisterAS };
        foreach (AudioSource source in sources.Skip(1))
        {
            source.loop = true;
            source.Play();
        }
        SFX_Storage.StopAudioSource();
        Assert.Equal(new[] { false, false, false, false, true, false }, sources.Select(s => s.isPlaying));

        // drinkSFX starts the drinking loop again, and StopAudioSourceLoop ends it.
        SFX_Storage.drinkSFX();
        SFX_Storage.StopAudioSourceLoop();
        Assert.False(game.sfx.drinkAS.isPlaying);
    }
}

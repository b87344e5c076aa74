/*
 * Plays the host's part, as the engine would with a scene file: builds the scene from the
 * project's own classes with chosen inspector values, runs frames from input lines and prints
 * what the screen shows. The player stands at the origin facing +z; every interactable stands
 * 2 m away at eye height, 30 degrees apart clockwise (see the README's map).
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameScene
{
    /// <summary>
    /// Each frame that Run drives advances the game by exactly this step, so a step of 60 frames is
    /// one second of game time.
    /// </summary>
    public const float FrameTime = 1f / 60;
    /// <summary>
    /// The interaction mask and the ground mask below are built as 1 &lt;&lt; these numbers, so
    /// only objects that Item puts on layer 6 fall in the interaction mask, and the ground mask
    /// matches only the Ground slab on layer 7.
    /// </summary>
    public const int InteractableLayer = 6, GroundLayer = 7;
    /// <summary>
    /// One box size for the door, window, bed and grill: a 0.6 m cube centred 2 m from the player
    /// spans 1.7 to 2.3 m, inside the 3 m interaction distance.
    /// </summary>
    private static readonly Vector3 _furnitureSize = new Vector3(0.6f, 0.6f, 0.6f);
    /// <summary>
    /// Vitals gets one slider and one fill image per name, created in this order, and Screen labels
    /// slider i and fill image i with name i.
    /// </summary>
    private static readonly string[] _vitalNames = { "health", "thirst", "hunger", "urine", "alcohol", "fatigue" };

    /// <summary>
    /// Handles that Screen and Run read after each step; Build sets every one of them before it
    /// returns.
    /// </summary>
    public GameObject player, playerCamera, hand, interactionUI, trashBin, light0, light1, sign;
    public TMP_Text label;
    public Slider charge;
    public Vitals vitals;
    public Clock clock;
    public CellPhone phone;
    public Shop shop;
    public SFX_Storage sfx;
    public Juice juice;
    public Sandwich sandwich;
    public Door door;
    public Window window;

    /// <summary>
    /// The single settings asset is handed to the camera, movement, interaction and vitals
    /// components, so a value changed on it after Build reaches all four.
    /// </summary>
    public static GameScene Build()
    {
        // With the invariant culture, float.Parse in Run reads "0.5" with a dot, and Screen prints
        // numbers with a dot on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        SceneManager.LoadScene("Game");
        GameScene s = new GameScene();
        SO_Player settings = Asset<SO_Player>(p =>
        {
            p.mouseSensitivity = 90;
            // 1 << 6 = 64, a mask that holds layer 6 alone.
            p.interactionMask = 1 << InteractableLayer;
            p.interactionDistance = 3;
            p.moveSpeed = 3;
            p.crouchSpeed = 1.5f;
            p.smoothCrouch = 0.2f;
            p.groundCheckDistance = 0.4f;
            // 1 << 7 = 128, a mask that holds layer 7 alone, the layer given to Ground below.
            p.groundMasks = 1 << GroundLayer;
            p.gravity = -9.81f;
            p.jumpHeight = 1;
            p.playerName = "Player";
            // The starting vitals of 16, 12 and 12 lie under the cap of 24 that is set on every
            // vital slider further down.
            p.health = 16;
            p.thirst = 12;
            p.food = 12;
            p.money = 10;
        });

        // Player: body, ground check, camera, and the hand under the camera.
        s.player = Make("Player", Vector3.zero);
        CharacterController controller = s.player.AddComponent<CharacterController>();
        // GroundCheck sits at the player's origin, which is the feet, level with the top of the
        // ground.
        GameObject groundCheck = Make("GroundCheck", Vector3.zero, s.player);
        // Eyes at 2.5 m, the height Around gives every interactable, so a level look meets them
        // head-on.
        s.playerCamera = Make("Main Camera", new Vector3(0, 2.5f, 0), s.player);
        Camera camera = s.playerCamera.AddComponent<Camera>();
        PLAYER_Camera look = s.playerCamera.AddComponent<PLAYER_Camera>();
        Serialize(look, "_so_player", settings);
        Serialize(look, "_playerBody", s.player.transform);
        // Screen reports the objectName of this point's first child as what the hand holds.
        s.hand = Make("HandPoint", new Vector3(0.15f, -0.25f, 0.5f), s.playerCamera);
        // Screen reads this animator's isConsuming flag.
        s.hand.AddComponent<Animator>();
        PLAYER_Movement movement = s.player.AddComponent<PLAYER_Movement>();
        Serialize(movement, "_so_player", settings);
        Serialize(movement, "_playerCamera", camera);
        Serialize(movement, "_characterController", controller);
        Serialize(movement, "_groundCheck", groundCheck.transform);
        Interaction interaction = s.player.AddComponent<Interaction>();
        // Interaction's fields are public, so they are set directly instead of through Serialize.
        interaction.so_player = settings;
        interaction.playerCamera = camera;

        // The slab is 40 × 1 × 40 m and centred at y = -0.5, so its top is y = 0. The controller's
        // bottom is its centre of 1 minus half its height of 2, which is 0 above the player, so
        // the player starts standing exactly on the slab.
        GameObject ground = Make("Ground", new Vector3(0, -0.5f, 0));
        ground.layer = GroundLayer;
        ground.AddComponent<BoxCollider>().size = new Vector3(40, 1, 40);
        ground.AddComponent<CanBreakThings>();

        // HUD: the label's text and background stand beside Interaction_UI, so they stay findable while it is hidden.
        s.interactionUI = Make("Interaction_UI", Vector3.zero);
        Make("InteractionUI_Background", Vector3.zero).AddComponent<RectTransform>();
        s.label = Make("ObjectNameText", Vector3.zero).AddComponent<TMP_Text>();
        GameObject chargeSlider = Make("ChargeLevel_slider", Vector3.zero);
        s.charge = chargeSlider.AddComponent<Slider>();
        // Screen prints the charge line only while this RectTransform's width is above zero.
        chargeSlider.AddComponent<RectTransform>();
        // Ten metres under the ground, out of view and beyond the 3 m reach of a look from 2.5 m.
        s.trashBin = Make("Trash Bin", new Vector3(0, -10, 0));

        GameObject vitals = Make("Vitals", Vector3.zero);
        s.vitals = vitals.AddComponent<Vitals>();
        s.vitals.so_player = settings;
        s.vitals.vitalSliders = _vitalNames.Select(n => Make(n, Vector3.zero, vitals).AddComponent<Slider>()).ToArray();
        foreach (Slider slider in s.vitals.vitalSliders) slider.maxValue = 24;
        // Screen marks a vital RED when its fill image is exactly Color.red.
        s.vitals.vitalSliderFillImages = _vitalNames.Select(n => Make(n + " fill", Vector3.zero, vitals).AddComponent<Image>()).ToArray();
        s.vitals.playerNameText = Make("Player Name", Vector3.zero, vitals).AddComponent<TMP_Text>();
        s.vitals.moneyText = Make("Money", Vector3.zero, vitals).AddComponent<TMP_Text>();

        GameObject clock = Make("Clock", Vector3.zero);
        s.clock = clock.AddComponent<Clock>();
        s.clock.clockText = clock.AddComponent<TMP_Text>();
        s.clock.speed = 1;
        s.clock.startTime = 8;

        GameObject sounds = Make("SFX", Vector3.zero);
        s.sfx = sounds.AddComponent<SFX_Storage>();
        // Each call adds a separate AudioSource to the SFX object, so no two of the six sound
        // slots share a source.
        AudioSource Source() => sounds.AddComponent<AudioSource>();
        s.sfx.drinkAS = Source();
        s.sfx.burpAS = Source();
        s.sfx.bottleAS1 = Source();
        s.sfx.bottleAS2 = Source();
        s.sfx.bottleAS3 = Source();
        s.sfx.cashRegisterAS = Source();
        // Each clip is given only a name, and the names are what tell the clips apart.
        s.sfx.drink_SFX = new AudioClip { name = "drinking" };
        s.sfx.burp_SFX = new AudioClip { name = "burp" };
        s.sfx.bottleHitGround_SFX = new AudioClip { name = "bottle breaks" };
        s.sfx.emptyBottleHitGround_SFX = new AudioClip { name = "empty bottle hits the floor" };
        s.sfx.brokenBottlehitGroundSFX = new AudioClip { name = "broken glass" };
        s.sfx.cashRegister_SFX = new AudioClip { name = "cash register" };

        GameObject phone = Make("CellPhone", Vector3.zero);
        s.phone = phone.AddComponent<CellPhone>();
        // Screen reads the phone's isOpen flag from this animator.
        s.phone.animator = phone.AddComponent<Animator>();
        s.phone.playerCamera = look;
        // Order matters. apps[i] and appButtonsText[i] belong to the same app, Screen lists the
        // button colours in this order, and Run's click maps these same three names to the phone's
        // methods.
        string[] apps = { "Vitals", "Quests", "Map" };
        s.phone.apps = apps.Select(n => Make(n + " app", Vector3.zero, phone)).ToArray();
        s.phone.appButtonsText = apps.Select(n => Make(n + " button", Vector3.zero, phone).AddComponent<TMP_Text>()).ToArray();

        // Shop: prefabs kept out of the scene, spawned on the shelf in front of the player.
        GameObject broken = Make("Broken Bottle", Vector3.zero);
        // A flat shard box: resting on the ground, it sits at half its 0.1 m height, y = 0.05.
        broken.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.1f, 0.2f);
        broken.AddComponent<Rigidbody>();
        broken.AddComponent<BrokenBottle>();
        broken.AddComponent<BrokenBottleSFX>();
        PlayerLoop.MakePrefab(broken);
        GameObject shelf = Make("Shelf", Vector3.zero);
        GameObject shop = Make("Shop", Vector3.zero);
        s.shop = shop.AddComponent<Shop>();
        // Following DrinkAsset's order, beer costs 4 and adds 3 alcohol, vodka costs 6 and adds 9,
        // and water costs 2 and adds none. Water also gets no broken-bottle prefab.
        s.shop.beer = Prefab<Beer>("Beer", DrinkAsset("Beer", 10, 4, 3, 0, 0.6f, 1.2f, 3, 0.6f), broken.transform);
        s.shop.vodka = Prefab<Vodka>("Vodka", DrinkAsset("Vodka", 5, 6, 1.2f, 0, 0.6f, 0.6f, 9, 1.2f), broken.transform);
        s.shop.water = Prefab<Water>("Water", DrinkAsset("Water", 10, 2, 6, 0, 0, 1.2f, 0, 0), null);
        // The spawn points take the first three places on the circle: beer at 0°, straight ahead
        // at (0, 2.5, 2), then vodka at 30° and water at 60°.
        s.shop.beerSpawnPoints = new[] { Make("Beer point", Around(0), shelf).transform };
        s.shop.vodkaSpawnPoints = new[] { Make("Vodka point", Around(30), shelf).transform };
        s.shop.waterSpawnPoints = new[] { Make("Water point", Around(60), shelf).transform };
        s.shop.daysToRespawn = 1;

        // At 90°, Juice stands at about (2, 2.5, 0), straight to the player's right.
        s.juice = Product<Juice>("Juice", Around(90));
        s.juice.so_drink = DrinkAsset("Juice", 10, 3, 4.8f, 1.2f, 0, 1.2f, 0, 0);
        s.sandwich = Product<Sandwich>("Sandwich", Around(120));
        s.sandwich.so_food = Asset<Food_SO>(f => { f.foodName = "Sandwich"; f.foodAmount = 5; f.food = 6; f.thirst = 3; });
        // The sausage is not kept on GameScene. Its food asset differs from the sandwich's only in
        // thirst, 12 against 3.
        Product<Sausage>("Sausage", Around(150)).so_food = Asset<Food_SO>(f => { f.foodName = "Sausage"; f.foodAmount = 5; f.food = 6; f.thirst = 12; });
        // The door is straight behind the player at 180°, and the circle ends with the grill at
        // 270°, straight to the left.
        s.door = Opening<Door>("Door", Around(180));
        s.window = Opening<Window>("Window", Around(210));
        Item<Bed>("Bed", Around(240), _furnitureSize);
        Item<Grill>("Grill", Around(270), _furnitureSize);

        GameObject lights = Make("Lights", new Vector3(0, 5, 0));
        s.light0 = Make("Light 0", new Vector3(-1, 0, 0), lights);
        s.light1 = Make("Light 1", new Vector3(1, 0, 0), lights);
        Lights cycle = lights.AddComponent<Lights>();
        cycle.light0 = s.light0;
        cycle.light1 = s.light1;
        // Six metres ahead and 5 m up, outside the 3 m reach. Screen reads the sign's turn angle
        // and the drink name its RandomGenerator holds.
        s.sign = Make("Drink sign", new Vector3(0, 5, 6));
        s.sign.AddComponent<Rotation>();
        s.sign.AddComponent<RandomGenerator>();
        return s;
    }

    private static GameObject Make(string name, Vector3 localPosition, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        // The parent is set before the local position because the parent setter keeps the world
        // pose. A fresh object at the origin therefore first gets the negated parent position as
        // its local position (under an unrotated parent), and the next line replaces that with the
        // wanted value. Set the other way round, the position would be read as a world position
        // and then shifted.
        go.transform.parent = parent?.transform;
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>
    /// Maps a clockwise angle from +z, in degrees, to a point 2 m out at eye height: Around(0) =
    /// (0, 2.5, 2), Around(90) ≈ (2, 2.5, 0), Around(180) ≈ (0, 2.5, -2).
    /// </summary>
    private static Vector3 Around(float yaw) => new Vector3(2 * MathF.Sin(yaw * MathF.PI / 180), 2.5f, 2 * MathF.Cos(yaw * MathF.PI / 180));

    /// <summary>
    /// Creates the asset, then runs the callback on it to fill its fields, so each asset below is
    /// built and set up in one expression.
    /// </summary>
    private static T Asset<T>(Action<T> set) where T : ScriptableObject, new()
    {
        T asset = ScriptableObject.CreateInstance<T>();
        set(asset);
        return asset;
    }

    /// <summary>
    /// Wraps Asset&lt;Drink_SO&gt; with positional arguments in the order amount, cost, drink,
    /// food, hunger, urine, alcohol, fatigue. Cost is the only whole number.
    /// </summary>
    private static Drink_SO DrinkAsset(string name, float amount, int cost, float drink, float food, float hunger, float urine, float alcohol, float fatigue) =>
        Asset<Drink_SO>(d =>
        {
            d.drinkName = name;
            d.drinkAmount = amount;
            d.drinkCost = cost;
            d.drink = drink;
            d.food = food;
            d.hunger = hunger;
            d.urine = urine;
            d.alcohol = alcohol;
            d.fatigue = fatigue;
        });

    /// <summary>Sets a private [SerializeField] field, as the engine does when it loads a scene.</summary>
    private static void Serialize(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// Gives the object the tag, layer 6 (which lies in the interaction mask) and a box collider
    /// for the look ray to hit, then adds the component itself.
    /// </summary>
    private static T Item<T>(string name, Vector3 position, Vector3 size) where T : Interactable, new()
    {
        GameObject go = Make(name, position);
        go.tag = "Interactable Object";
        go.layer = InteractableLayer;
        go.AddComponent<BoxCollider>().size = size;
        return go.AddComponent<T>();
    }

    /// <summary>A door or window that can open, with its own animator.</summary>
    private static T Opening<T>(string name, Vector3 position) where T : Openable, new()
    {
        // canOpen starts true, and Screen later reads isOpen from the Animator added here.
        T openable = Item<T>(name, position, _furnitureSize);
        openable.canOpen = true;
        openable.gameObject.AddComponent<Animator>();
        return openable;
    }

    /// <summary>A consumeable held still in its place until it is picked up.</summary>
    private static T Product<T>(string name, Vector3 position) where T : Consumeable, new()
    {
        T product = Item<T>(name, position, new Vector3(0.2f, 0.4f, 0.2f));
        product.gameObject.AddComponent<MeshRenderer>();
        // Gravity is off and the position frozen. The physics step skips any body with
        // FreezePosition set, so a product stays at eye height until its constraints change.
        Rigidbody rb = product.gameObject.AddComponent<Rigidbody>();
        rb.useGravity = false;
        rb.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
        return product;
    }

    private static T Prefab<T>(string name, Drink_SO asset, Transform brokenBottle) where T : Drink, new()
    {
        T drink = Product<T>(name, Vector3.zero);
        drink.so_drink = asset;
        drink.brokenBottlePrefab = brokenBottle;
        // A dropped bottle lands at a squared speed of about 36 to 45, a fully charged throw at over 100.
        drink.groundHitPower = 80;
        PlayerLoop.MakePrefab(drink.gameObject);
        return drink;
    }

    /// <summary>Blank lines and lines starting with # are no step.</summary>
    public static bool IsStep(string line) => line.Trim().Length > 0 && !line.Trim().StartsWith("#");

    /// <summary>Runs one step: "N name, name=value, ..." holds those buttons and axes for N frames;
    /// "click Vitals|Quests|Map" presses that phone button and runs one frame.</summary>
    public void Run(string line)
    {
        line = line.Trim();
        // Inputs never carry over. Each step starts with no button held and no axis set, so a
        // button must be named again on every line where it should stay down.
        Input.held.Clear();
        Input.axes.Clear();
        // Splits into at most two parts: the first word (a frame count or "click") and the rest.
        // "30 Vertical=1, Jump" gives "30" and "Vertical=1, Jump".
        string[] parts = line.Split(' ', 2);
        int frames = 1;
        if (parts[0] == "click")
        {
            // A missing or unknown app name leaves press null, which becomes a FormatException
            // naming the three valid clicks.
            Action press = parts.Length < 2 ? null : parts[1].Trim() switch
            {
                "Vitals" => phone.VitalApplication,
                "Quests" => phone.QuestApplication,
                "Map" => phone.MapApplication,
                _ => null,
            };
            (press ?? throw new FormatException("click Vitals, click Quests or click Map"))();
        }
        else
        {
            // A first word that is not a whole number makes int.Parse throw FormatException. A
            // count of 0 or below runs no frame.
            frames = int.Parse(parts[0]);
            foreach (string input in parts.Length > 1 ? parts[1].Split(',') : new string[0])
            {
                // A part with exactly one "=" sets an axis, so "Vertical=1" gives axes["Vertical"]
                // = 1. Other non-blank parts become held buttons, and blank ones, such as after a
                // trailing comma, are skipped.
                string[] pair = input.Split('=');
                if (pair.Length == 2) Input.axes[pair[0].Trim()] = float.Parse(pair[1]);
                else if (input.Trim().Length > 0) Input.held.Add(input.Trim());
            }
        }
        // All frames of a step see the same inputs. A click runs its phone method first and then
        // one frame.
        for (int i = 0; i < frames; i++) PlayerLoop.RunFrame(FrameTime);
    }

    /// <summary>The HUD as a player sees it, and where the player stands and looks.</summary>
    public string Screen()
    {
        StringBuilder screen = new StringBuilder();
        // The money colour is told apart only as red, green or anything else, which prints as
        // white.
        screen.AppendLine($"{clock.clockText.text} | {vitals.playerNameText.text} | money {vitals.moneyText.text} ({ColorName(vitals.moneyText.color)})");
        // Each vital is shown with two decimals, with RED added when that vital's fill image is
        // exactly Color.red.
        screen.AppendLine(string.Join(" | ", _vitalNames.Select((n, i) =>
            $"{n} {vitals.vitalSliders[i].value:0.00}{(vitals.vitalSliderFillImages[i].color.Equals(Color.red) ? " RED" : "")}")));
        // The label text object is not under Interaction_UI, so Interaction_UI's own activeSelf
        // decides whether the label is printed.
        if (interactionUI.activeSelf) screen.AppendLine($"label: {label.text}");
        if (charge.GetComponent<RectTransform>().sizeDelta.x > 0) screen.AppendLine($"charge: {charge.value:0}");
        // The first active app in apps order, or null when none is active, which the interpolation
        // prints as nothing.
        string app = phone.apps.FirstOrDefault(a => a.activeSelf)?.name;
        string buttons = string.Join(" ", phone.appButtonsText.Select(t => ColorName(t.color)));
        screen.AppendLine($"phone: {(phone.animator.GetBool("isOpen") ? "open" : "closed")}, {app} shown, buttons {buttons} | cursor: {Cursor.lockState} | lights: {OnOff(light0)} {OnOff(light1)}");
        Vector3 facing = player.transform.forward, looking = playerCamera.transform.forward;
        // Yaw is the body's heading clockwise from +z, in 0..360: a forward of (1, 0, 0) gives
        // 90°, and adding 360 before the % turns -90° into 270°. Pitch comes from the camera's
        // forward and is positive when looking down: y = -0.5 gives 30°. The clamp keeps Asin from
        // NaN when rounding pushes y past ±1, and + 0f turns -0 into 0, so a level look prints 0°
        // rather than -0°.
        float yaw = (MathF.Atan2(facing.x, facing.z) * 180 / MathF.PI + 360) % 360, pitch = -MathF.Asin(Math.Clamp(looking.y, -1, 1)) * 180 / MathF.PI + 0f;
        // Only the first child counts, and the objectName of its Interactable is shown.
        string held = hand.transform.childCount == 0 ? "empty" : hand.transform.GetChild(0).GetComponent<Interactable>().objectName;
        // eyes is the camera's height above the player's origin, 2.50 at the start.
        screen.AppendLine($"player at {player.transform.position}, facing {yaw:0}°, pitch {pitch:0}°, eyes {playerCamera.transform.localPosition.y:0.00} | hand: {held}");
        // Lists only the flags that are true, such as "Door isOpen"; when none is true, the line
        // is left out.
        string animators = string.Join(", ", new[] { (hand, "isConsuming"), (door.gameObject, "isOpen"), (window.gameObject, "isOpen") }
            .Where(a => a.Item1.GetComponent<Animator>().GetBool(a.Item2)).Select(a => $"{a.Item1.name} {a.Item2}"));
        if (animators.Length > 0) screen.AppendLine($"animator: {animators}");
        // The sign's total turn is taken from its quaternion as 2·acos(|w|): w = 1 gives 0° and w
        // = cos 45° gives 90°. The absolute value keeps the result within 0..180, and Min(1, …)
        // keeps Acos from NaN.
        float turned = 2 * MathF.Acos(Math.Min(1, MathF.Abs(sign.transform.rotation.w))) * 180 / MathF.PI;
        // m_objectName is private, so it is read by reflection. If RandomGenerator has no such
        // field, GetField returns null and this line throws.
        string drinkName = (string)typeof(RandomGenerator).GetField("m_objectName", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(sign.GetComponent<RandomGenerator>());
        screen.AppendLine($"sign: {drinkName}, turned {turned:0}°");
        return screen.ToString();
    }

    /// <summary>
    /// Compares all four components exactly, so a colour off red by any amount prints as white.
    /// </summary>
    private static string ColorName(Color c) => c.Equals(Color.red) ? "red" : c.Equals(Color.green) ? "green" : "white";
    /// <summary>
    /// Reads the light's own activeSelf, so a light shows as on even while its parent is inactive.
    /// </summary>
    private static string OnOff(GameObject light) => light.activeSelf ? "on" : "off";
}

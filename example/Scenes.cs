// The scenes, built in code in place of the engine's scene files: each object is named after the
// public fields that hold it, and a field still empty gets the object of its name, as a scene file
// would assign it. Art is blank placeholders; values are written only where the scripts need data.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Order matters. Names[0] boots first, Garage has its own builder, and every later name shares
    /// Game. Application.LoadLevel(int) and loadedLevel use these positions.
    /// </summary>
    public static readonly string[] Names = { "Loading", "Garage", "City", "City With Traffic", "City2", "City2 With Traffic", "DriftArena" };
    /// <summary>
    /// Handed to MenuScript and PauseMenu as their ActiveColor and DisableColor.
    /// </summary>
    public static readonly Color Active = new Color(1, 0.75f, 0, 1), Disable = new Color(1, 1, 1, 0.5f);

    /// <summary>
    /// Objects of the scene being built, looked up by name without regard to case. Start clears it,
    /// Obj and Make fill it, and a later object with the same name replaces the entry.
    /// </summary>
    static readonly Dictionary<string, UnityEngine.Object> named = new Dictionary<string, UnityEngine.Object>(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Field names that resolve to an object made under another name, so a settingsPanel field gets
    /// the optionsMenu object.
    /// </summary>
    static readonly Dictionary<string, string> aliases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
    {
        ["settingsPanel"] = "optionsMenu",
        ["dailyRewardsPanel"] = "dailyRewardPanel",
        ["buttonsControlText"] = "buttonControlText",
        ["selectText"] = "selectButtonText",
        ["buyText"] = "buyButtonText",
        ["customizeText"] = "customizeButtonText",
    };

    public static void Register()
    {
        // Engine.Reset keeps registered scenes, so a second Boot would otherwise add them twice.
        if (Engine.SceneCount > 0) return;
        Engine.AddScene(Names[0], Loading);
        Engine.AddScene(Names[1], Garage);
        foreach (var name in Names.Skip(2)) Engine.AddScene(name, Game);
    }

    static void Loading()
    {
        Start();
        Obj("Loading", null, typeof(languageSystemForLoading));
        FillAll();
    }

    static void Garage()
    {
        Start();
        // Thirteen cars, Car0 to Car12, each with a body child.
        var cars = Enumerable.Range(0, 13).Select(Car).ToArray();
        // Made before FillAll as a Button, so it already has an Image and its label child
        // selectSpoilerButtonText.
        Make(typeof(Button), "selectSpoilerButton");
        var menu = Obj("Menu", null, typeof(MenuScript), typeof(CarSelectSystem), typeof(PlayerPrefsController), typeof(languageSystem), typeof(Purchaser));
        var script = menu.GetComponent<MenuScript>();
        script.menuOn = true;
        script.ActiveColor = Active;
        script.DisableColor = Disable;
        menu.GetComponent<CarSelectSystem>().cars = cars;
        var prefs = menu.GetComponent<PlayerPrefsController>();
        // Prices rise by 2500 per car: car 0 is free and car 4 costs 10000.
        prefs.neededMoney = cars.Select((c, i) => i * 2500).ToArray();
        // The first three cars need no distance; car 5 needs 50.
        prefs.neededKm = cars.Select((c, i) => i < 3 ? 0 : i * 10).ToArray();
        // Runs once every script is attached. The Place and Hide calls below look up objects
        // through Get, which throws for a name nothing has made.
        FillAll();
        Place("firstCamTransform", 0, 2, -8, 0);
        Place("garageCameraTransform", 4, 1.5f, -5, -30);
        Place("customizeCamTransform", 0, 1, -3.5f, 0);
        Place("wheelSmokeTransform", 2, 0.5f, -1.5f, -60);
        Place("selectSpoilerButtonTransform", 0, 120, 0, 0);
        Place("wheelSmokeButtonTransform", 0, 60, 0, 0);
        // Made after FillAll, because FillAll creates its parent advertisementPanel.
        Obj("advertisementText", Get("advertisementPanel").transform, typeof(Text), typeof(languageSystemForAd));
        Obj("NewGameAdsScripts", null, typeof(NewAdsScripts));
        // Hidden while the scene is still being built, so Load's wake pass skips them and their
        // behaviours get Awake only when they are shown.
        Hide("gameModeMenu", "mapSelectMenu", "ShopMenu", "customizeMenu", "dailyRewardPanel", "advertisementPanel", "saveButton", "insufficientMoneyText");
    }

    static GameObject Car(int i)
    {
        var car = Obj("Car" + i, null, typeof(hasSpoiler), typeof(CarInfo), typeof(RCC_CarControllerV3), typeof(RotateCar));
        // Odd-numbered cars have a spoiler, and the body's currentSpoiler below is 1 for the same
        // cars.
        car.GetComponent<hasSpoiler>().Spoiler = i % 2 == 1;
        // Frame gives a disabled controller neither Start nor Update.
        car.GetComponent<RCC_CarControllerV3>().enabled = false;
        car.GetComponent<RotateCar>().rotationSpeed = 5;
        // Only car 11 can be bought, for three Blue packages.
        if (i == 11)
        {
            var info = car.GetComponent<CarInfo>();
            info.canBeBoughtWithPackage = true;
            info.packageQuantity = 3;
            info.neededPackageType = PackageType.Package.Blue;
        }
        Obj("Car" + i + "Body", car.transform, typeof(BuildCarSystem)).GetComponent<BuildCarSystem>().currentSpoiler = i % 2;
        return car;
    }

    static void Game()
    {
        Start();
        var player = Obj("Player", null, typeof(CarDrifting), typeof(checkpointSystem));
        // Tagged so that FindGameObjectWithTag finds the player; the child car carries its own
        // tag.
        player.tag = "Player";
        var car = Obj("acaa", player.transform, typeof(RCC_CarControllerV3));
        car.tag = "acaa";
        // Heading 90 degrees with a roll of 170. ManualResetCar keeps the heading and removes the
        // roll.
        car.transform.rotation = Quaternion.Euler(0, 90, 170);
        var pause = Obj("PauseMenu", null, typeof(PauseMenu), typeof(languageSystemForPause)).GetComponent<PauseMenu>();
        pause.ActiveColor = Active;
        pause.DisableColor = Disable;
        Obj("counterInGame", null, typeof(counterInGame));
        Obj("NewGameAdScripts", null, typeof(NewAdsScripts));
        Obj("ModeDetector", null, typeof(ModeDetector));
        // One object per Package value, named after it (for example BluePackage), with its
        // PackageType set to that value.
        foreach (PackageType.Package type in Enum.GetValues(typeof(PackageType.Package)))
        {
            Obj(type + "Package", null, typeof(PackageType), typeof(Renderer)).GetComponent<PackageType>()._packageType = type;
        }
        // The markers sit about 14.1 and 100 units from the origin.
        Obj("NearMarker", null, typeof(LookAtTarget)).transform.position = new Vector3(10, 0, 10);
        Obj("FarMarker", null, typeof(LookAtTarget)).transform.position = new Vector3(100, 0, 0);
        Obj("ResetButton", null, typeof(ManualResetCar));
        Obj("RepairButton", null, typeof(RepairScript));
        Obj("ShowAdv", null, typeof(ShowAdv));
        FillAll();
        // Both bonuses are children of the moneyBonus object that FillAll made.
        Obj("MoneyBonus0", Get("moneyBonus").transform);
        Obj("MoneyBonus1", Get("moneyBonus").transform);
        Place("gear", 300, 40, 0, 0);
        Place("handbrake", 220, 40, 0, 0);
        Hide("loadingScreen", "CanvasDurdur", "pauseCanvas");
    }

    static void Start()
    {
        // Drops the previous scene's names; Load has already destroyed those objects, so Make
        // cannot hand them out again.
        named.Clear();
        var music = Obj("Music", null, typeof(AudioSource));
        // Tagged so that scripts can find the music with FindGameObjectWithTag.
        music.tag = "Music";
        music.GetComponent<AudioSource>().Play();
    }

    static GameObject Obj(string name, Transform parent, params Type[] components)
    {
        var o = new GameObject(name);
        o.transform.parent = parent;
        foreach (var type in components) o.AddComponent(type);
        named[name] = o;
        return o;
    }

    static GameObject Get(string name)
    {
        // Throws KeyNotFoundException for a name not made in this scene.
        return (GameObject)named[name];
    }

    static void Place(string name, float x, float y, float z, float yaw)
    {
        Get(name).transform.position = new Vector3(x, y, z);
        // Only the yaw is set; pitch and roll become zero.
        Get(name).transform.rotation = Quaternion.Euler(0, yaw, 0);
    }

    static void Hide(params string[] names)
    {
        foreach (var name in names) Get(name).SetActive(false);
    }

    /// <summary>Gives every empty public field of the game's scripts the object of its name.</summary>
    static void FillAll()
    {
        // ToList takes a snapshot, because Make creates objects during the loop; objects made this
        // way are not filled in this pass.
        foreach (var c in Engine.Objects.ToList().SelectMany(o => o.GetComponents<Component>()))
        {
            // Only the game's own scripts are filled, not engine components such as Button or
            // Text.
            if (c.GetType().Assembly != typeof(MenuScript).Assembly) continue;
            foreach (var field in c.GetType().GetFields())
            {
                // Value-type fields are never null and keep their values. A field whose type Make
                // cannot build gets null back and stays empty.
                if (field.GetValue(c) == null) field.SetValue(c, Make(field.FieldType, field.Name));
            }
        }
    }

    /// <summary>The named object of a scene type, made when missing: a button gets an image and its label as first child.</summary>
    static object Make(Type type, string name)
    {
        if (type.IsArray)
        {
            var element = type.GetElementType();
            // Arrays of GameObject or of non-engine types stay null. Otherwise a Text[] field
            // named labels gets labels0 to labels6, and a Sprite[] field gets six elements.
            if (element.Assembly != typeof(GameObject).Assembly || element == typeof(GameObject)) return null;
            var array = Array.CreateInstance(element, element == typeof(Sprite) ? 6 : 7);
            for (var i = 0; i < array.Length; i++) array.SetValue(Make(element, name + i), i);
            return array;
        }
        if (type.Assembly != typeof(GameObject).Assembly) return null;
        // The alias is applied before the lookup, so both field names share one object.
        name = aliases.TryGetValue(name, out var alias) ? alias : name;
        if (!named.TryGetValue(name, out var found))
        {
            // A component or GameObject type gets a new root object; other engine types, such as
            // Material or Sprite, are created bare.
            found = typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject) ? Obj(name, null) : (UnityEngine.Object)Activator.CreateInstance(type);
            found.name = name;
            named[name] = found;
        }
        // Assets that are not GameObjects, and requests for the GameObject itself, are returned as
        // they are.
        if (!(found is GameObject o) || type == typeof(GameObject)) return found;
        if (type == typeof(Transform)) return o.transform;
        // An existing component is reused, so fields of different component types with the same
        // name share one object that carries all of them.
        var component = o.GetComponent(type);
        if (component != null) return component;
        component = o.AddComponent(type);
        if (component is Button button)
        {
            // The Image is reused if present, and the label child is named after the button plus
            // "Text".
            button.image = o.GetComponent<Image>() ?? o.AddComponent<Image>();
            Obj(name + "Text", o.transform, typeof(Text));
        }
        return component;
    }
}

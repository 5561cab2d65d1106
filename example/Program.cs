// The host's part: builds the two scenes, and plays them from standard input, a screen a line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static UnityEngine.Object;

public static class Program
{
    // The menu's buttons call this Menager.
    public static Menager buttons;

    public static void Main()
    {
        // Set from the quitting event, so the loop stops after its next screen line once anything
        // calls Application.Quit; the lambda writes this captured local.
        bool quit = false;
        Application.quitting += () => quit = true;
        Open();
        // Reading stops at end of input, where ReadLine gives null, or as soon as quit is set.
        for (string line; !quit && (line = Console.ReadLine()) != null;)
        {
            // A one-letter key word is parsed as it is and a longer one gets Arrow appended, with
            // case ignored, so d becomes KeyCode.D and left becomes KeyCode.LeftArrow.
            if (line == "play") Click(buttons.OnClick);
            else if (line == "exit") Click(buttons.Exit);
            else if (line is "a" or "d" or "left" or "right") Press(Enum.Parse<KeyCode>(line.Length == 1 ? line : line + "Arrow", true));
            else if (float.TryParse(line, out float seconds)) Run(seconds);
            else Console.WriteLine("commands: play, exit, a, d, left, right, or a number of seconds to run");
            Console.WriteLine(quit ? "quit" : Screen());
        }
    }

    public static void Open()
    {
        // The array order is the build order: index 0 builds Menu and 1 builds Street. The frame
        // after loading gives the new scene's active behaviours their Start call.
        SceneManager.sceneBuilders = new Action[] { Menu, Street };
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    // A button is clicked, or a key pressed, in one frame.
    public static void Click(Action onClick)
    {
        // The action runs before the frame, so a key pressed here is seen by GetKeyDown during
        // that frame and cleared at its end.
        onClick();
        Engine.Frame();
    }

    public static void Press(KeyCode key) => Click(() => Input.Press(key));

    public static void Run(float seconds)
    {
        // The frame count is seconds over the fixed 0.02 step, rounded: 0.5 gives 25 frames and
        // 4.1 gives 205; zero or a negative number runs none.
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Engine.Frame();
    }

    static string Screen()
    {
        // The menu's Menager is inactive and so is not found here; finding none means the menu is
        // showing.
        var men = FindObjectsOfType<Menager>().FirstOrDefault();
        if (men == null) return $"menu: cursor visible {Cursor.visible}, lock {Cursor.lockState}";
        return (men.odl.activeSelf ? $"countdown {men.odliczanie.text}; " : "") + (men.czasss.activeSelf ? $"timer {men.czas.text}; " : "")
            + $"runner {Show(men.player)}; camera x {FindObjectsOfType<CameraMove>()[0].transform.position.x:0.00}; cars"
            + string.Concat(FindObjectsOfType<CarMove>().Select(car => $" {car.gameObject.name} {Show(car.gameObject)}"))
            + $"; buildings {FindObjectsOfType<DeleteBuildings>().Length}" + (men.points.activeSelf ? "; " + men.ilepkt.text : "");
    }

    static string Show(GameObject thing) => $"x {thing.transform.position.x:0.00} z {thing.transform.position.z}";

    // Given a width, the object gets a box.
    static GameObject Place(float x, float z, string tag, float width = 0, bool trigger = false)
    {
        var place = new GameObject { tag = tag };
        place.transform.position = new Vector3(x, 0, z);
        // With no width, as for the min and max markers, the object gets no collider and takes
        // part in no contact.
        if (width > 0)
        {
            var box = place.AddComponent<Collider>();
            box.size = new Vector3(1, 1, width);
            box.isTrigger = trigger;
        }
        return place;
    }

    static void Menu()
    {
        new GameObject().AddComponent<cursor>();
        buttons = new GameObject().AddComponent<Menager>();
        // Deactivated, it gets no Start or Update from Engine.Frame; the host reaches it only
        // through buttons.
        buttons.gameObject.SetActive(false);
    }

    // A prefab stays out of the scene until it is instantiated.
    static GameObject Car(string colour)
    {
        var car = Place(0, 0, "car", 1);
        car.name = colour;
        car.AddComponent<CarMove>();
        car.AddComponent<Rigidbody>();
        // Destroy takes the car off the scene list at once, so no frame updates or finds it, while
        // Instantiate can still copy its tag, position and components.
        Destroy(car);
        return car;
    }

    static Text Label(out GameObject panel) => (panel = new GameObject()).AddComponent<Text>();

    static void Street()
    {
        var men = new GameObject().AddComponent<Menager>();
        var runner = men.player = Place(0, 0, "Player", 1);
        runner.AddComponent<PlayerMove>().menager = men.gameObject;
        runner.AddComponent<Rigidbody>();
        runner.AddComponent<Animator>();
        var camera = Place(2, 0, "deleteBuildings", 10, true).AddComponent<CameraMove>();
        camera.player = runner;
        camera.menager = men.gameObject;
        Place(-40, 0, "min");
        Place(-25, 0, "max");
        var spawn = Place(15, 0, "deleteCar", 5).AddComponent<Spawn>();
        spawn.blueCar = men.blueCar = Car("blue");
        spawn.redCar = men.redCar = Car("red");
        spawn.greenCar = men.greenCar = Car("green");
        men.lightPrefab = new GameObject().AddComponent<Light>();
        Destroy(men.lightPrefab.gameObject);
        men.czas = Label(out men.czasss);
        men.ilepkt = Label(out men.points);
        men.odliczanie = Label(out men.odl);
        men.end = new GameObject();
        Place(-4, 4, "Untagged", 1, true).AddComponent<DeleteBuildings>();
    }
}

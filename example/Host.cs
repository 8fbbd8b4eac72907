// The console host: it does Unity's part for the game. It loads scene 0, runs frames, and turns each typed line
// into the click or drag that Unity's event system would hand to the scripts; after each line, a status line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Host
{
    public const float FrameLength = 0.05f;
    const string Lines = "lines: wait S, start, exit, pause, resume, menu, suicide, hover CARD, drag CARD X Y";

    public static void Main()
    {
        Scenes.Load(0);
        Console.WriteLine(Lines);
        Console.WriteLine(Status());
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            string said;
            try
            {
                said = Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                said = Lines;
            }
            if (said != null)
            {
                Console.WriteLine(said);
            }
            Engine.Frame(0);
            Console.WriteLine(Status());
        }
    }

    // What the line does; what it says when it can't be done, or null.
    static string Do(string[] words)
    {
        switch (words.Length == 0 ? "" : words[0])
        {
            case "wait":
                Wait(float.Parse(words[1]));
                return null;
            case "start":
                return Click<StartGame>(button => button.Startmanu());
            case "exit":
                return Click<StartGame>(button => button.ExitGame());
            case "pause":
                return Click<StopTime>(button => button.PauseGame());
            case "resume":
                return Click<StopTime>(button => button.ReturnGame());
            case "menu":
                return Click<StopTime>(button => button.Exist());
            case "suicide":
                return Click<Suicide>(card => card.Suicidecausedie());
            case "hover":
                return Hover(words[1]);
            case "drag":
                return Drag(words[1], float.Parse(words[2]), float.Parse(words[3]));
            default:
                return Lines;
        }
    }

    public static void Wait(float seconds)
    {
        for (int frame = (int)Math.Round(seconds / FrameLength); frame > 0; frame--)
        {
            Engine.Frame(FrameLength);
        }
    }

    // The first component of type T on screen, on an object of the given name if one is given.
    public static T Find<T>(string name = null) where T : Component
    {
        return Engine.Objects.Where(shown => shown.activeInHierarchy && (name == null || shown.name == name))
            .Select(shown => shown.GetComponent<T>()).FirstOrDefault(component => component != null);
    }

    static string Click<T>(Action<T> click) where T : Component
    {
        T target = Find<T>();
        if (target == null)
        {
            return "no " + typeof(T).Name + " on screen";
        }
        click(target);
        return null;
    }

    public static string Hover(string card)
    {
        if (Find<NormalDesicionCard>(card) == null)
        {
            return card + " is not on screen";
        }
        Find<SoundForUI>().PlayHoverSound();
        return null;
    }

    // Begins the drag at the card, carries it to the screen point (x, y) and drops it there.
    public static string Drag(string card, float x, float y)
    {
        NormalDesicionCard decision = Find<NormalDesicionCard>(card);
        if (decision == null)
        {
            return card + " is not on screen";
        }
        Vector3 at = decision.transform.position;
        decision.OnBeginDrag(new PointerEventData { position = new Vector3((at.x + 90) * Scenes.Width / 180, (at.y + 60) * Scenes.Height / 130) });
        var pointer = new PointerEventData { position = new Vector3(x, y) };
        decision.OnDrag(pointer);
        decision.OnEndnDrag(pointer);
        Find<SoundForUI>().PlayEndDragSound();
        return null;
    }

    static string Status()
    {
        UIManager ui = Find<UIManager>();
        string money = ui == null ? "" : " Capital " + ui.CapitalNum.text + " Share " + ui.ShareNum.text + " |";
        var shown = Engine.Objects.Where(card => card.activeInHierarchy && Scenes.Listed.Contains(card.name)).Select(card => card.name);
        return "[scene " + SceneManager.GetActiveScene().buildIndex + "]" + money + " " + string.Join(" ", shown);
    }
}

/*
 * The game's one scene, built in code as the Unity scene would hold it: the objects, the scripts on
 * them and the wiring of their fields. Art and sounds are blank placeholders. Run takes the start's
 * typed commands.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Scene
{
    /// <summary>The last two letters of a net's name: "er" is a plain hoop, the rest are bonuses.</summary>
    static readonly string[] BonusCodes = { "+2", "-2", "+5", "-5", "10", "ss", "sb", "ad" };
    static readonly string[] BonusIcons = { "Plus2", "Minus2", "Plus5", "Minus5", "Plus10", "Star", "StarBundle", "Video" };
    static readonly string[] NetFields = { "frontNetI", "frontNetII", "frontNetIII", "frontNetIV" };

    public GameScript Game;
    public BallScript Ball;
    public StoreDialog Store;
    public NewObjectPoolingScript Pools;

    static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f)
    {
        GameObject made = new GameObject(name);
        made.transform.position = new Vector3(x, y, z);
        made.transform.parent = parent?.transform;
        return made;
    }

    static Text Label(string name, GameObject parent) => Make(name, parent).AddComponent<Text>();

    static Image Picture(string name, GameObject parent) => Make(name, parent).AddComponent<Image>();

    static List<Sprite> Sprites(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToList();

    static GameObject WithSprite(string name, GameObject parent)
    {
        GameObject made = Make(name, parent);
        made.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        return made;
    }

    public static Scene Load()
    {
        Scene scene = new Scene();
        // A hidden root: what lies under it is not in play, like a prefab asset.
        GameObject prefabs = Make("Prefabs");
        prefabs.SetActive(false);
        Canvas canvas = Make("Canvas", null, 0f, 0f, 90f).AddComponent<Canvas>();
        GameObject hud = canvas.gameObject;
        Make("Main Camera").AddComponent<Camera>();

        ThemColor themColor = Make("ThemColor").AddComponent<ThemColor>();
        themColor.m_Color = new List<Color> { new Color(0.2f, 0.6f, 1f), new Color(1f, 0.4f, 0.3f), new Color(0.3f, 0.8f, 0.4f) };

        SoundManagerScript sound = Make("SoundManager").AddComponent<SoundManagerScript>();
        foreach (var clip in typeof(SoundManagerScript).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
        {
            clip.SetValue(sound, new AudioClip { name = clip.Name.Replace("AudioClip", "").Replace("Clip", "") });
        }

        NewObjectPoolingScript pools = Make("ObjectPooling").AddComponent<NewObjectPoolingScript>();
        pools.willGrow = true;
        foreach (var pool in typeof(NewObjectPoolingScript).GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            pool.SetValue(pools, WithSprite(char.ToUpper(pool.Name[0]) + pool.Name.Substring(1), prefabs));
        }

        GameObject startPoint = Make("StartPoint", hud, 0f, -3f, 90f);
        GameObject endPoint = Make("EndPoint", hud, 0f, -4f, 90f);
        GameObject ballObject = Make("Ball", null, 0f, -3f);
        ballObject.AddComponent<SpriteRenderer>();
        Rigidbody2D body = ballObject.AddComponent<Rigidbody2D>();
        BallScript ball = ballObject.AddComponent<BallScript>();
        Make("Ground", null, 0f, -6f).tag = "ground";

        GameScript game = Make("Game").AddComponent<GameScript>();
        game.m_BallScript = ball;
        game.currentBall = ballObject;
        game.currentBallRB = body;
        game.BallStart = Make("BallStart", null, 0f, -3f);
        game.bucket = Make("Bucket", null, 0f, -3.5f);
        game.startPoint = startPoint;
        game.endPoint = endPoint;
        game.pointA = Make("PointA", null, -8f, 2f);
        game.pointB = Make("PointB", null, 0f, 2f);
        game.pointC = Make("PointC", null, 0f, 12f);
        game.pointA_GameOver = Make("PointA_GameOver", null, 0f, -12f);
        game.pointB_GameOver = Make("PointB_GameOver");
        game.themColor = themColor;
        game.m_Music = sound;
        game._Ball = Sprites("Ball", 3);
        game._BgSprite = Sprites("Background", 3);
        game._Bg = Picture("Background", hud);

        GameObject menu = Make("MainMenu", hud);
        game.mainMenuScreen = menu;
        game.starText_MainMenu = Label("MenuStarText", menu);
        game.bestScoreText_MainMenu = Label("MenuBestText", menu);
        game.musicON = Make("MusicOn", menu);
        game.musicOFF = Make("MusicOff", menu);
        GameObject over = Make("GameOver", hud, 0f, -12f);
        game.gameOverScreen = over;
        game.scoreText_GameOver = Label("GameOverScoreText", over);
        game.starText_GameOver = Label("GameOverStarText", over);
        game.bestScoreText_GameOver = Label("GameOverBestText", over);
        game.ScoreText = Label("ScoreText", hud);
        game.BestScoreText = Label("BestScoreText", hud);
        game.StarText = Label("StarText", hud);
        for (int i = 1; i <= 3; i++)
        {
            game.ballsList.Add(Picture("BallIcon" + i, hud).gameObject);
        }

        GameObject pause = Make("Pause", hud);
        pause.AddComponent<Image>();
        game.pasue = pause;
        game._PauseAnimation = pause.AddComponent<DOTweenAnimation>();
        themColor.m_Image = new List<Image> { pause.GetComponent<Image>(), game._Bg };
        themColor.m_Text = new List<Text> { game.ScoreText, game.BestScoreText, game.StarText };

        ball.ballsList = game.ballsList;
        ball.scoreStatusGO = Make("ScoreStatus", hud, -2f, 5f);
        ball.starStatusGO = Make("StarStatus", hud, 2f, 5f);
        ball.pointA = game.pointA;
        ball.m_Canvas = canvas;
        ball.m_Reward = Make("Reward", prefabs);
        ball.m_Reward.AddComponent<Reward>();
        ball.perfectPlus_2_Score = WithSprite("PerfectPlus2", null);
        ball.perfectPlus_2_Score.SetActive(false);
        foreach (string comment in new[] { "Nice", "Good", "Great", "Cool", "Super", "Perfect", "Awesome" })
        {
            GameObject popup = WithSprite(comment, null);
            popup.AddComponent<ScoreFadeScript>().sprite = popup.GetComponent<SpriteRenderer>();
            popup.SetActive(false);
            ball.commentsList.Add(popup);
        }

        GameObject storeObject = Make("Store", hud);
        StoreDialog store = storeObject.AddComponent<StoreDialog>();
        store._GameScript = game;
        store._Title = Label("StoreTitle", storeObject);
        store._ShowAnimation = storeObject.AddComponent<DOTweenAnimation>();
        store._ShowAnimation.id = "11";
        store._Price = new List<int> { 0, 20, 50 };
        themColor.m_Image.Insert(0, storeObject.AddComponent<Image>());
        for (int i = 0; i < game._Ball.Count; i++)
        {
            GameObject itemObject = Make("Item" + i, storeObject);
            StoreItem item = itemObject.AddComponent<StoreItem>();
            item._CountText = Label("Price", itemObject);
            item._IconBox = Picture("IconBox", itemObject);
            item._Sel = Make("Select", itemObject);
            item._SelBtn = item._Sel.AddComponent<Image>();
            item._Buy = Make("Buy", itemObject);
            item._seled = Make("Selected", itemObject);
            store._Item.Add(item);
        }
        game.storeDialog = store;
        game.m_Saveme = Make("SaveMe", hud).AddComponent<SaveMe>();

        // Ten patterns, each hoop a child net named for its bonus code, a wall and the bonus icon.
        // Every pattern's first hoop is plain; the other codes go round the rest.
        GameObject patterns = Make("Patterns");
        int hoops = 0;
        for (int n = 2; n <= 11; n++)
        {
            GameObject pattern = Make("Pattern" + n, patterns, 8f, 2f);
            pattern.SetActive(false);
            Component script = pattern.AddComponent(Type.GetType("Pattern" + n + "Script, Game"));
            var fields = NetFields.Select(f => script.GetType().GetField(f)).Where(f => f != null).ToList();
            for (int i = 0; i < Math.Max(2, fields.Count); i++)
            {
                GameObject hoop = Make("Hoop" + (i + 1), pattern, 8f + 1.5f * i - 2f, 2f);
                int code = i == 0 ? -1 : hoops++ % BonusCodes.Length;
                Make("Net_" + (code < 0 ? "er" : BonusCodes[code]), hoop, hoop.transform.position.x, 2f).tag = "basketnet";
                Make("Wall", hoop, hoop.transform.position.x + 0.4f, 2f).tag = "basketwall";
                if (code >= 0)
                {
                    Make(BonusIcons[code], hoop, hoop.transform.position.x, 2.5f);
                }
                if (i < fields.Count)
                {
                    fields[i].SetValue(script, hoop);
                }
            }
            game.patternList.Add(pattern);
        }

        scene.Game = game;
        scene.Ball = ball;
        scene.Store = store;
        scene.Pools = pools;
        return scene;
    }

    /// <summary>Runs one typed command; input comes in during a frame, so one frame follows it.</summary>
    public void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        switch (words.FirstOrDefault())
        {
            case null:
                return;
            case "wait" when words.Length == 2:
                Player.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return;
            case "show" when words.Length == 2:
                Show(target ?? Player.Objects.FirstOrDefault(o => o.name == words[1]), words[1]);
                return;
            case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key):
                Player.Press(key);
                break;
            case "send" when words.Length >= 3 && target != null:
                target.SendMessage(words[2], words.Length > 3 ? words[3] : null);
                break;
            case "hit" when words.Length == 2 && target != null:
                // The physics engine's report: the ball has reached the object and touches it.
                Ball.transform.position = target.transform.position;
                Ball.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = target });
                break;
            case "send":
            case "hit":
                Console.WriteLine("no active object " + (words.Length > 1 ? words[1] : "named"));
                return;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        Player.Frame();
    }

    static void Show(GameObject shown, string name)
    {
        if (shown == null)
        {
            Console.WriteLine("no object " + name);
            return;
        }
        Transform at = shown.transform;
        string line = string.Format("{0}: {1} at {2} scale {3}", name, shown.activeInHierarchy ? "active" : "inactive", at.position, at.localScale);
        if (shown.GetComponent<Text>() is Text text)
        {
            line += " text \"" + text.text + "\" colour " + text.color;
        }
        if (shown.GetComponent<Image>() is Image image)
        {
            line += " sprite " + image.sprite?.name + " colour " + image.color;
        }
        if (shown.GetComponent<SpriteRenderer>() is SpriteRenderer renderer)
        {
            line += " sprite " + renderer.sprite?.name + " colour " + renderer.color;
        }
        Console.WriteLine(line + " children: " + string.Join(", ", at.Cast<Transform>().Select(c => c.gameObject).Where(c => c.activeInHierarchy).Select(c => c.name)));
    }
}

// The host's part: the prefabs and scenes the engine would load from its asset files, made in
// code, with blank named placeholders for art, sounds and fonts.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds every prefab and scene in code. Register fills the caches and hands Host one builder per
/// scene name, and each builder makes its objects from the cached prefabs and placeholder art.
/// </summary>
public static class Scenes
{
	/// <summary>The fixed levels of the shipped world.svg, top row first.</summary>
	public static readonly Dictionary<string, string[]> Levels = new Dictionary<string, string[]>
	{
		{ "scene_1_1", new[] { "....e.", ".a3et.", ".B12$r", ".g...." } },
		{ "scene_1_2", new[] { "........", ".ee.....", ".B...dE.", ".$......", "........" } },
		{ "scene_1_3", new[] { "######", "#Bo#e#", "#$d..#", "######" } },
		{ "scene_2_1", new[] { "......", ".aaa..", ".B..e.", ".G...." } },
		{ "scene_2_2", new[] { "########", "#....###", "#B..e#E#", "#....###", "########" } },
	};

	/// <summary>The character `look` prints for each tag, the first listed winning a shared cell.</summary>
	public static readonly string[][] Marks =
	{
		new[] { "ball", "B" }, new[] { "enemy", "E" }, new[] { "wall", "#" }, new[] { "erg", "e" },
		new[] { "score_bonus", "$" }, new[] { "bomb", "o" }, new[] { "explosion", "*" }, new[] { "tutorial", "T" },
		new[] { "tutorial_trigger", "t" }, new[] { "acid", "a" }, new[] { "gaya", "g" }, new[] { "rough", "r" },
		new[] { "generator", "G" },
	};

	/// <summary>
	/// These caches are keyed by name: asking twice for one name gives the same texture or sprite,
	/// and Level and SetController fetch prefabs from here by name.
	/// </summary>
	static readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
	static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
	static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

	/// <summary>
	/// SetController copies this into the controller each time the main menu is built.
	/// </summary>
	public static bool gatherStatistic;

	static Texture T(string name)
	{
		if (!textures.ContainsKey(name)) textures[name] = new Texture { name = name };
		return textures[name];
	}
	static Sprite S(string name)
	{
		// A sprite shares the cached texture of the same name, so S("bomb") and T("bomb") refer to
		// one texture.
		if (!sprites.ContainsKey(name)) sprites[name] = new Sprite { name = name, texture = T(name) };
		return sprites[name];
	}
	/// <summary>
	/// Clips are not cached: each call gives a new one.
	/// </summary>
	static AudioClip Clip(string name, float length) { return new AudioClip { name = name, length = length }; }
	/// <summary>
	/// Arguments come in name, length pairs, and Convert.ToSingle takes both ints and doubles, as
	/// in ("Base Layer.fuse", 1, "Base Layer.endOfExplosion", 0.5). An odd count throws on the
	/// missing length.
	/// </summary>
	static RuntimeAnimatorController States(params object[] nameLength)
	{
		var c = new RuntimeAnimatorController();
		for (int i = 0; i < nameLength.Length; i += 2)
			c.states.Add(new KeyValuePair<string, float>((string)nameLength[i], Convert.ToSingle(nameLength[i + 1])));
		return c;
	}

	static GameObject Child(GameObject parent, string name, string tag, params Type[] components)
	{
		var go = new GameObject(name) { tag = tag };
		foreach (Type t in components) go.AddComponent(t);
		Host.AddChild(parent, go);
		return go;
	}
	/// <summary>
	/// A later prefab of the same name replaces the earlier entry.
	/// </summary>
	static GameObject Prefab(string name, string tag, params Type[] components)
	{
		return prefabs[name] = Host.MakePrefab(name, tag, components);
	}
	/// <summary>
	/// Assumes the object carries a SpriteRenderer.
	/// </summary>
	static void Look(GameObject go, string sprite) { go.GetComponent<SpriteRenderer>().sprite = S(sprite); }

	public static void Register()
	{
		// Clearing first lets a second Register, after another Host.Reset, start from empty
		// caches.
		textures.Clear(); sprites.Clear(); prefabs.Clear();
		MakePrefabs();
		Host.AddScene("MainMenu", MainMenu);
		// Each scene gets its own rows, since the foreach variable is fresh on each pass. Only
		// scene_1_1 builds tutorial pieces.
		foreach (var level in Levels) Host.AddScene(level.Key, () => Level(level.Value, level.Key == "scene_1_1", null));
		// The random level is an empty 16 by 12 field plus an object named RandomLevelGenerator
		// that carries LevelCreatorScript.
		Host.AddScene("RandomLevel", () => Level(Enumerable.Repeat(new string('.', 16), 12).ToArray(), false, "RandomLevelGenerator"));
		Host.AddScene("GameCompleted", () =>
		{
			var screen = new GameObject("GameCompletedScreen").AddComponent<ScreenScript>();
			screen.screenImage = T("game_completed");
			screen.sceneToGo = "MainMenu";
		});
	}

	static void MakePrefabs()
	{
		Type[] piece = { typeof(SpriteRenderer), typeof(BoxCollider) };
		// The player ball has child body and weapon objects; the enemy has a body only.
		GameObject ball = Prefab("ball", "ball", typeof(BallScript), typeof(SpriteRenderer), typeof(BoxCollider));
		Child(ball, "body", "Untagged", typeof(BodyScript), typeof(SpriteRenderer));
		Child(ball, "weapon", "Untagged", typeof(WeaponBody), typeof(SpriteRenderer));
		GameObject enemy = Prefab("enemyBall", "enemy", typeof(EnemyBall), typeof(SpriteRenderer), typeof(BoxCollider));
		Child(enemy, "body", "Untagged", typeof(BodyScript), typeof(SpriteRenderer));
		Prefab("wall", "wall", typeof(WallScript), typeof(SpriteRenderer), typeof(BoxCollider)).GetComponent<WallScript>().sprites = new[] { S("wall") };
		foreach (string name in new[] { "erg", "doubleErg" })
		{
			ErgScript erg = Prefab(name, "erg", typeof(ErgScript), typeof(Animator), typeof(SpriteRenderer), typeof(BoxCollider)).GetComponent<ErgScript>();
			// Both kinds share the tag erg, so look prints e for a double erg too. They differ in
			// energy, 3 against 6.
			erg.energy = name == "erg" ? 3 : 6;
			erg.scaleMultipler = new Vector2(1, 1);
			Look(erg.gameObject, name);
		}
		Look(Prefab("scoreBonus", "score_bonus", typeof(ScoreBonusScript), typeof(SpriteRenderer), typeof(BoxCollider)), "score_bonus");
		Look(Prefab("bomb", "bomb", typeof(BombScript), typeof(SpriteRenderer), typeof(BoxCollider)), "bomb");
		GameObject blast = Prefab("blast", "Untagged", typeof(SpriteRenderer));
		// The controller plants the explosion prefab as its bomb. Its ExplosionScript holds the
		// untagged blast prefab, and its animator states last 1 second for the fuse and 0.5 for
		// the end.
		GameObject planted = Prefab("explosion", "explosion", typeof(ExplosionScript), typeof(Animator), typeof(SpriteRenderer), typeof(BoxCollider));
		planted.GetComponent<ExplosionScript>().explosionPrefab = blast;
		planted.GetComponent<Animator>().runtimeAnimatorController = States("Base Layer.fuse", 1, "Base Layer.endOfExplosion", 0.5);
		foreach (var ground in new[] { GroundScript.Ground.Acid, GroundScript.Ground.Gaya, GroundScript.Ground.Rough, GroundScript.Ground.Generator })
		{
			// The lower-cased enum name serves as prefab name, tag and sprite name at once: Acid
			// gives acid, which matches PrefabOf and the Marks table.
			string name = ground.ToString().ToLower();
			GroundScript script = Prefab(name, name, typeof(GroundScript), typeof(Animator), typeof(SpriteRenderer), typeof(BoxCollider)).GetComponent<GroundScript>();
			script.type = ground;
			script.avaliableSprites = new[] { S(name) };
		}
		Prefab("weapon", "Untagged", typeof(WeaponScript), typeof(SpriteRenderer));
		Prefab("decor", "Untagged", typeof(DecorScript), typeof(SpriteRenderer)).GetComponent<DecorScript>().sprites = new[] { S("decor") };
		Prefab("gridLine", "grid_element", typeof(GridElementScript), typeof(SpriteRenderer));
		Prefab("scoreMessage", "Untagged", typeof(ScoreMessageScript));
		Prefab("sparkles", "Untagged", typeof(SpriteRenderer));
	}

	static void MainMenu()
	{
		// The GameController tag is how MainMenuScript.Start finds this object.
		var controllerObject = new GameObject("GameController") { tag = "GameController" };
		ControllerScript c = controllerObject.AddComponent<ControllerScript>();
		SoundManager sound = controllerObject.AddComponent<SoundManager>();
		WindowsDrawer windows = controllerObject.AddComponent<WindowsDrawer>();
		controllerObject.AddComponent<Animator>();
		foreach (string player in new[] { "MusicPlayer", "SoundPlayer", "RandomPitchPlayer" })
			Child(controllerObject, player, "Untagged", typeof(AudioSource));
		SetController(c);
		SetWindows(windows);
		// Every sound effect is a half-second placeholder clip.
		sound.allSounds = Array.ConvertAll(new[] { "acid_hurt", "acid_kill", "close_window", "enemy_blocked", "enemy_destroy",
			"enemy_gets_erg", "enemy_gets_score_bonus", "enemy_mushroom_place", "explosion", "get_bomb", "get_double_erg",
			"get_erg", "get_saved_energy_bonus", "get_score_bonus", "level_load", "level_lose", "level_win", "mushroom_place",
			"ok", "place_on_acid", "plant_bomb", "player_destroy", "show_window", "solution_turn", "wall_destroy", "wrong", "yes" },
			name => Clip(name, 0.5f));
		// There are three 20-second level tracks and one 60-second menu track.
		sound.levelMusic = new[] { Clip("music_level_1", 20), Clip("music_level_2", 20), Clip("music_level_3", 20) };
		sound.menuMusic = Clip("music_menu", 60);

		// The camera is tagged MainCamera, the tag Camera.main looks for when Player.ClickCell
		// uses it.
		var cameraObject = new GameObject("Main Camera") { tag = "MainCamera" };
		cameraObject.transform.position = new Vector3(0, 0, -10);
		cameraObject.AddComponent<Camera>();
		cameraObject.AddComponent<CameraAnimations>();
		cameraObject.AddComponent<Animator>().runtimeAnimatorController = States("Base Layer.Play", 1);
		cameraObject.AddComponent<AudioListener>();

		new GameObject("MainMenu").AddComponent<MainMenuScript>();
	}

	/// <summary>The inspector values of the GameController.</summary>
	static void SetController(ControllerScript c)
	{
		// Cheats stay off, and the statistics flag comes from the player's command line.
		c.cheat = false;
		c.gatherStatistic = gatherStatistic;
		c.energyBallPicture = T("energy");
		c.black = T("black");
		c.highlightImage = T("highlight");
		c.highlightMaterial = new Material { name = "highlight" };
		c.goodCommanderGui = T("good_commander");
		c.badCommanderGui = T("bad_commander");
		c.cupNumberGui = T("cup");
		c.groupPics = new[] { T("block_1"), T("block_2") };
		c.loadingScreen = new[] { T("loading") };
		c.ballPicture = new[] { S("ball_1"), S("ball_2") };
		c.ballPictureUp = new[] { S("ball_1_up"), S("ball_2_up") };
		c.goodWeaponsPicture = new[] { S("weapon") };
		c.ballCommanderPicture = S("commander");
		c.ballCommanderPictureUp = S("commander_up");
		c.enemyPicture = new[] { S("enemy") };
		c.enemyPictureDown = new[] { S("enemy_down") };
		c.enemyCommanderPicture = S("enemy_commander");
		c.enemyCommanderSadPicture = S("enemy_commander_sad");
		c.enemyCommanderPictureDown = S("enemy_commander_down");
		c.enemyCommanderSadPictureDown = S("enemy_commander_sad_down");
		c.lockPicture = T("lock");
		c.starPicture = T("star");
		c.emptyStarPicture = S("empty_star");
		c.cancelPicture = S("cancel");
		c.achievedPicture = S("achieved");
		c.achievedPictureNumberBg = S("achieved_number");
		c.notAchievedPicture = S("not_achieved");
		c.limitedEditionSprite = S("limited_edition");
		c.bombPicture = T("bomb");
		// Prefab fields reuse the cached prefabs, so MakePrefabs must have run first. bombPrefab
		// gets the explosion prefab, not the bomb pickup.
		c.ballPrefab = prefabs["ball"];
		c.weaponPrefab = prefabs["weapon"];
		c.bombPrefab = prefabs["explosion"];
		c.enemyPrefab = prefabs["enemyBall"];
		c.wallPrefab = prefabs["wall"];
		c.ergPrefab = prefabs["erg"];
		c.ergDoublePrefab = prefabs["doubleErg"];
		c.bonusPrefab = prefabs["scoreBonus"];
		c.ergSparklesPrefab = prefabs["sparkles"];
		c.scoreMessagePrefab = prefabs["scoreMessage"];
		c.decorPrefab = prefabs["decor"];
		// Only the font is set, on the whiteText style the controller already holds.
		c.whiteText.font = new Font { name = "font", fontSize = 16 };
		foreach (string type in new[] { "Base", "Acid", "Wall", "Enemy", "Bomb" })
		{
			// Reflection reaches the public fields fieldButtonBase, fieldButtonAcid and so on.
			// Each must exist, since GetField gives null for a missing name. All three states show
			// the same texture, for example level_acid for Acid.
			var button = (ButtonTexture)typeof(ControllerScript).GetField("fieldButton" + type).GetValue(c);
			button.normal = T("level_" + type.ToLower());
			button.hover = button.normal;
			button.active = button.normal;
		}
	}

	static void SetWindows(WindowsDrawer w)
	{
		// The group names match the block_1 and block_2 textures the controller uses for groups.
		w.groupNames = new[] { "block_1", "block_2" };
		w.menuIcon = T("menu");
		w.homeIcon = T("home");
		w.okIcon = T("ok");
		w.restartIcon = T("restart");
		w.nextIcon = T("next");
		w.optionsIcon = T("options");
		w.achieveIcon = T("achievements");
		w.solutionIcon = T("solution");
		w.exitIcon = T("exit");
		w.achievePicture = T("achievement");
		w.dropPicture = T("drop");
		w.fakeButton = T("button");
		w.windowAnimMultipler = 1;
		w.buttonFont = new Font { name = "font" };
	}

	/// <summary>A field from lines of characters; on the first level a tutorial chain and a trigger.</summary>
	static void Level(string[] rows, bool tutorials, string generator)
	{
		var field = new GameObject("GameField");
		Grid grid = field.AddComponent<Grid>();
		// Width comes from the first row, so every row must be as long: scene_1_1 gives a 6 by 4
		// field.
		grid.squareCountHorizontal = rows[0].Length;
		grid.squareCountVertical = rows.Length;
		grid.gridElementPrefab = prefabs["gridLine"];
		// The field's layout as the editor saved it with the scene.
		grid.SetCamera();

		// The cursor starts on cell 0, the bottom-left one.
		GameObject cursor = Child(field, "Cursor", "Player", typeof(CursorObject));
		cursor.transform.position = grid.NumberToPixels(0);
		Child(cursor, "CursorAnimation", "cursor animation", typeof(Animator), typeof(AnimationSpeed));
		if (generator != null) new GameObject(generator).AddComponent<LevelCreatorScript>();

		// Tutorial steps are kept by digit and linked after the scan, once all of them are known.
		var tutorialSteps = new Dictionary<char, TutorialScript>();
		TutorialTrigger trigger = null;
		for (int r = 0; r < rows.Length; r++)
			for (int col = 0; col < rows[r].Length; col++)
			{
				char mark = rows[r][col];
				// Text rows run top to bottom, but cell numbers start at the bottom row. In
				// scene_1_1 (4 rows of 6), the B at text row 2, column 1 becomes cell (4-1-2)*6+1
				// = 7.
				Vector3 at = grid.NumberToPixels((rows.Length - 1 - r) * rows[0].Length + col);
				if (mark == '.') continue;
				// Digits are tutorial steps and are skipped on other levels. Step 1 shows when the
				// level loads.
				if (char.IsDigit(mark))
				{
					if (!tutorials) continue;
					GameObject step = Piece(field, "tutorial_" + mark, "tutorial", at, typeof(TutorialScript));
					TutorialScript script = step.GetComponent<TutorialScript>();
					script.tutorID = "tutorial_" + mark;
					script.picture = T("tutorial_" + mark);
					script.showOnLoad = mark == '1';
					tutorialSteps[mark] = script;
					continue;
				}
				// A t marks the trigger; without tutorials the cell stays empty.
				if (mark == 't')
				{
					if (tutorials) trigger = Piece(field, "trigger", "tutorial_trigger", at, typeof(TutorialTrigger)).GetComponent<TutorialTrigger>();
					continue;
				}
				// Every other mark goes through PrefabOf, so an unknown one stops the build with
				// an exception.
				string name = PrefabOf(mark);
				var piece = (GameObject)UnityEngine.Object.Instantiate(prefabs[name], at, Quaternion.identity);
				piece.name = name;
				// Pieces are scaled to the grid's square size and parented under the field.
				piece.transform.localScale = new Vector3(grid.squareSize, grid.squareSize, grid.squareSize);
				piece.transform.parent = field.transform;
			}
		// In the chain, step 1 leads to step 2 and the trigger leads to step 3. A missing step
		// leaves its link unset.
		if (tutorialSteps.ContainsKey('1') && tutorialSteps.ContainsKey('2')) tutorialSteps['1'].nextTutorial = tutorialSteps['2'].gameObject;
		if (trigger != null && tutorialSteps.ContainsKey('3')) trigger.nextTutorial = tutorialSteps['3'].gameObject;
	}

	/// <summary>
	/// Covers the marks of Levels; a d maps to doubleErg, though look prints it as e.
	/// </summary>
	static string PrefabOf(char mark)
	{
		switch (mark)
		{
			case 'B': return "ball";
			case 'E': return "enemyBall";
			case '#': return "wall";
			case 'e': return "erg";
			case 'd': return "doubleErg";
			case '$': return "scoreBonus";
			case 'o': return "bomb";
			case 'a': return "acid";
			case 'g': return "gaya";
			case 'r': return "rough";
			case 'G': return "generator";
		}
		throw new ArgumentException("unknown level mark " + mark);
	}

	/// <summary>A tutorial piece covering one cell of the field.</summary>
	static GameObject Piece(GameObject field, string name, string tag, Vector3 at, Type script)
	{
		// A tutorial piece gets its collider here and keeps a depth scale of 1, unlike level
		// pieces. The collider is what lets the rays of Player.Look report the tutorial tags.
		var go = new GameObject(name) { tag = tag };
		go.AddComponent(script);
		go.AddComponent<BoxCollider>();
		int size = field.GetComponent<Grid>().squareSize;
		go.transform.position = at;
		go.transform.localScale = new Vector3(size, size, 1);
		go.transform.parent = field.transform;
		return go;
	}
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes, built in code as the editor would lay them out, with blank placeholder art: sprites
/// and clips are names only.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.AddScene(0, "StartGameScene", BuildStartGameScene);
		Engine.AddScene(1, "Level1", BuildLevel1);
	}

	static void BuildStartGameScene()
	{
		Make("LevelController").AddComponent<LevelController>();
	}

	static void BuildLevel1()
	{
		// The prefab keeps its tag, so copies made from it are tagged BulletShoot too.
		GameObject bullet = Make("BulletShoot", "BulletShoot");
		// The prefab is an asset: only its copies run.
		Engine.Objects.Remove(bullet);
		bullet.AddComponent<Rigidbody2D>();
		bullet.AddComponent<BoxCollider2D>();
		bullet.AddComponent<ShootBulletController>();

		GameObject player = Make("Player", "BodyCharacter");
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<SpriteRenderer>();
		player.AddComponent<Animator>();
		player.AddComponent<BoxCollider2D>();
		player.AddComponent<PlayerController>().bulletShoot = bullet;
		Make("PlayerFoot", "FootCharacter", player).AddComponent<BoxCollider2D>();

		Enemy("Enemy1", StartDirection.MoveLeft);
		Enemy("Enemy4", StartDirection.MoveRight);

		GameObject heart = Make("Heart");
		heart.AddComponent<SpriteRenderer>();
		heart.AddComponent<BoxCollider2D>();
		heart.AddComponent<HeartController>().heartParticle = Hidden("HeartParticle", null);

		// Each scenery object is tagged with its own name.
		foreach (string scenery in new[] { "Floor", "Wall", "Water", "DeathFloor" })
		{
			Make(scenery, scenery).AddComponent<BoxCollider2D>();
		}

		// Sprites are named "0" to "9", so Program.Digits reads a display back as text, e.g. 42 on
		// four digits gives "0042".
		Sprite[] digits = new Sprite[10];
		for (int i = 0; i < digits.Length; i++)
		{
			digits[i] = new Sprite { name = i.ToString() };
		}
		MainGameController game = Make("MainGameController").AddComponent<MainGameController>();
		// The tests assume these values: life reads "03", bullets "05", and a timer of 80 reads
		// "01:20".
		game.healthAmount = 3;
		game.bulletAmount = 5;
		game.gameTimer = 80;
		game.lifeController = TwoDigits<LifeUIController>("Life", digits);
		game.coinController = Coins("Coins", digits, null);
		game.timerController = Clock("Clock", null);
		game.bulletController = TwoDigits<BulletUIController>("Bullets", digits);

		GameObject dialog = Make("GameOverDialog");
		// Everything parented to the dialog is inactive in hierarchy until the dialog is shown.
		// Hidden children also stay off after that until they are activated themselves.
		dialog.SetActive(false);
		game.gameOverDialog = dialog;
		game.txtLevelFailed = Hidden("TxtLevelFailed", dialog);
		game.txtLevelCompleted = Hidden("TxtLevelCompleted", dialog);
		game.star1 = Hidden("Star1", dialog);
		game.star2 = Hidden("Star2", dialog);
		game.star3 = Hidden("Star3", dialog);
		game.timerGameOverController = Clock("GameOverClock", dialog);
		game.coinGameOverController = Coins("GameOverCoins", digits, dialog);
		game.homeButton = Hidden("HomeButton", dialog);
		game.replayButoon = Hidden("ReplayButton", dialog);
		game.playButton = Hidden("PlayButton", dialog);

		GameObject effects = Make("AudioEffect");
		// AddComponent calls Engine.Awaken at once, so the AudioSource must already be there when
		// AudioEffect's Awake looks it up. The same holds for AudioMusic below.
		effects.AddComponent<AudioSource>();
		AudioEffect effect = effects.AddComponent<AudioEffect>();
		effect.good = Clip("Good");
		effect.great = Clip("Great");
		effect.amazing = Clip("Amazing");
		effect.countingScore = Clip("CountingScore");
		effect.playerJump = Clip("PlayerJump");
		effect.shootBullet = Clip("ShootBullet");
		effect.enemyDamage = Clip("EnemyDamage");
		effect.gameOver = Clip("GameOver");
		GameObject musicPlayer = Make("AudioMusic");
		musicPlayer.AddComponent<AudioSource>();
		AudioMusic music = musicPlayer.AddComponent<AudioMusic>();
		music.gameOver = Clip("GameOverMusic");
		music.gameCompleted = Clip("GameCompletedMusic");
	}

	/// <summary>
	/// An enemy and its head: the head's stomp hides the enemy and turns off the enemy's collider,
	/// the one that hurts the player.
	/// </summary>
	static void Enemy(string name, StartDirection direction)
	{
		GameObject enemy = Make(name, "Enemy");
		enemy.AddComponent<Rigidbody2D>();
		enemy.AddComponent<BoxCollider2D>();
		enemy.AddComponent<SpriteRenderer>();
		enemy.AddComponent<EnemyController>().direction = direction;
		GameObject head = Make(name + "Head");
		head.AddComponent<BoxCollider2D>();
		head.AddComponent<SpriteRenderer>().enabled = false;
		EnemyHeadController headController = head.AddComponent<EnemyHeadController>();
		headController.enemy = enemy;
		// The enemy itself serves as enemyChild, so the stomp turns off the collider that hurts
		// the player.
		headController.enemyChild = enemy;
	}

	static GameObject Make(string name, string tag = "Untagged", GameObject parent = null)
	{
		GameObject obj = new GameObject(name);
		obj.tag = tag;
		obj.transform.parent = parent == null ? null : parent.transform;
		return obj;
	}

	static GameObject Hidden(string name, GameObject parent)
	{
		GameObject obj = Make(name, "Untagged", parent);
		obj.SetActive(false);
		return obj;
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	static Image Digit(GameObject display, int index)
	{
		// Digits are child objects named after the display plus their index, e.g. Coins0 to
		// Coins3.
		return Make(display.name + index, "Untagged", display).AddComponent<Image>();
	}

	/// <summary>
	/// The constraint lets the life and bullet displays share this builder.
	/// </summary>
	static T TwoDigits<T>(string name, Sprite[] digits) where T : LifeUIController, new()
	{
		GameObject obj = Make(name);
		T display = obj.AddComponent<T>();
		display.n0 = Digit(obj, 0);
		display.n1 = Digit(obj, 1);
		display.sprites = digits;
		return display;
	}

	static CoinUIController Coins(string name, Sprite[] digits, GameObject parent)
	{
		GameObject obj = Make(name, "Untagged", parent);
		CoinUIController display = obj.AddComponent<CoinUIController>();
		// Four digits fit the 9999 coin cap.
		display.numbers = new Image[4];
		for (int i = 0; i < display.numbers.Length; i++)
		{
			display.numbers[i] = Digit(obj, i);
		}
		display.sprites = digits;
		return display;
	}

	static TimerUIController Clock(string name, GameObject parent)
	{
		GameObject obj = Make(name, "Untagged", parent);
		TimerUIController display = obj.AddComponent<TimerUIController>();
		display.text = obj.AddComponent<Text>();
		return display;
	}
}

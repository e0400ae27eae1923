// The host's part: builds the scenes "Menu" and "Game" in code, the way the editor's scenes would
// hold them, with each inspector value set once. Art and sound are blank placeholders named after
// their field.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		// The keys are scene names; BossTests builds "Game" by this name.
		Application.levels["Menu"] = BuildMenu;
		Application.levels["Game"] = BuildGame;
	}

	static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		// Parenting after the position keeps x and y as world coordinates, because a new parent
		// keeps the child's world position.
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// The child starts on its parent's world position, with no offset from it.
	/// </summary>
	static GameObject Child(GameObject parent, string name)
	{
		Vector3 p = parent.transform.position;
		return Make(name, p.x, p.y, parent);
	}

	static Texture2D Tex(string name) { return new Texture2D(1, 1) { name = name }; }

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	/// <summary>
	/// Three clips numbered from 1, e.g. Clips("acHit") gives acHit1, acHit2 and acHit3.
	/// </summary>
	static AudioClip[] Clips(string name) { return new[] { Clip(name + "1"), Clip(name + "2"), Clip(name + "3") }; }

	/// <summary>A unit sprite around its centre, or one of the given size with its pivot on the left.</summary>
	static Sprite Spr(string name, float fWidth = 1, float fHeight = 1)
	{
		// Only a width over 1 moves the pivot to the left edge: for 32 by 18 the centre is at x
		// 16, so the bounds run 0 to 32 across and -9 to 9 up.
		Vector3 vCentre = fWidth > 1 ? new Vector3(fWidth / 2, 0, 0) : Vector3.zero;
		return new Sprite { name = name, bounds = new Bounds(vCentre, new Vector3(fWidth, fHeight, 0)) };
	}

	static SpriteRenderer Show(GameObject go, Sprite sprite)
	{
		SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
		renderer.sprite = sprite;
		return renderer;
	}

	static void Body(GameObject go, float fRadius, bool bIsKinematic, float fDrag = 0)
	{
		Rigidbody2D body = go.AddComponent<Rigidbody2D>();
		// Kinematic bodies take no gravity or forces, so they stay where code puts them.
		body.isKinematic = bIsKinematic;
		// fixedAngle stops the physics from turning the body.
		body.fixedAngle = true;
		body.drag = fDrag;
		go.AddComponent<CircleCollider2D>().radius = fRadius;
	}

	static AudioSource Sound(GameObject go, AudioClip clip = null)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		return source;
	}

	static GUIStyle Style(string name)
	{
		GUIStyle style = new GUIStyle();
		// The hover background is named after the style plus "Hover", e.g. gsLangEnglishHover.
		style.normal.background = Tex(name);
		style.hover.background = Tex(name + "Hover");
		return style;
	}

	static A_Shining Shining(GameObject parent)
	{
		A_Shining shining = Child(parent, "Shining").AddComponent<A_Shining>();
		shining.fMinScale = 0.9f;
		shining.fMaxScale = 1.1f;
		shining.fTimeCofactor = 5;
		return shining;
	}

	static void Turning(A_BaseFlyingObject flying, GameObject go)
	{
		flying.spriteLeft = Spr("spriteLeft");
		flying.spriteRight = Spr("spriteRight");
		// spriteLeft is set first because the renderer is made showing it, so every flyer starts
		// facing left.
		flying.spriteRenderer = Show(go, flying.spriteLeft);
	}

	/// <summary>The camera over x -16 to 16 and y 0 to 18.</summary>
	static A_Camera MakeCamera(float fInitShake)
	{
		GameObject go = Make("Main Camera", 0, 9);
		// orthographicSize is half the view height: 9 around y 9 shows 0 to 18; the x span of -16
		// to 16 holds at a 16:9 aspect.
		go.AddComponent<Camera>().orthographicSize = 9;
		A_Camera a_camera = go.AddComponent<A_Camera>();
		a_camera.cameraShake = go.AddComponent<CameraShake>();
		a_camera.cameraShake.initShake = fInitShake;
		return a_camera;
	}

	/// <summary>A fireball hanging on its chain under its anchor.</summary>
	static T Weight<T>(string name, GameObject anchor, A_GameManager gm, bool bIsPlayers, bool bIsActive) where T : A_Weight, new()
	{
		Vector3 p = anchor.transform.position;
		// Hung 5 below the anchor, e.g. at (0, 5) under the player at (0, 10). It is not parented
		// to the anchor, so its body moves on its own and anchorPoint ties the two.
		GameObject go = Make(name, p.x, p.y - 5);
		Body(go, 0.6f, false);
		Show(go, Spr("spriteFireball"));
		T weight = go.AddComponent<T>();
		weight.anchorPoint = anchor.transform;
		weight.gm = gm;
		weight.bDoesBelongToPlayer = bIsPlayers;
		weight.bIsActive = bIsActive;
		weight.particle = Child(go, "Fire").AddComponent<ParticleSystem>();
		weight.soundManager = go.AddComponent<A_FireballSoundManager>();
		weight.soundManager.asSwinging = Sound(go, Clip("acSwinging"));
		weight.soundManager.asIdle = Sound(go, Clip("acIdle"));

		GameObject link = Make("Link");
		// Each fireball gets its own link prefab; as a prefab it never runs itself, only copies of
		// it do.
		link.isPrefab = true;
		link.AddComponent<A_ChainLink>();
		Show(link, Spr("spriteLink"));
		weight.chain = Child(go, "Chain").AddComponent<A_Chain>();
		weight.chain.chainLinkPrefab = link.GetComponent<A_ChainLink>();
		return weight;
	}

	static A_Player Player(A_Camera a_camera, A_InputManager inputManager, A_GameManager gm)
	{
		GameObject go = Make("Player", 0, 10);
		// The player's body is kinematic, so it stays wherever code puts it.
		Body(go, 0.8f, true);
		A_Player player = go.AddComponent<A_Player>();
		Turning(player, go);
		player.spriteDeadLeft = Spr("spriteDeadLeft");
		player.spriteDeadRight = Spr("spriteDeadRight");
		player.gm = gm;
		player.inputManager = inputManager;
		player.a_camera = a_camera;
		player.shining = Shining(go);
		player.trail = Child(go, "Trail").AddComponent<MeleeWeaponTrail>();
		player.asHit = Sound(go, Clip("acPlayerHit"));
		player.weight = Weight<A_Weight>("Weight", go, gm, true, true);
		return player;
	}

	static void BuildMenu()
	{
		A_Camera a_camera = MakeCamera(0);
		Make("Language").AddComponent<A_Language>();
		A_InputManager inputManager = Make("InputManager").AddComponent<A_InputManager>();

		A_Menu menu = Make("Menu").AddComponent<A_Menu>();
		menu.texMainMenu = Tex("texMainMenu");
		menu.texLoadingEng = Tex("texLoadingEng");
		menu.texLoadingTr = Tex("texLoadingTr");
		menu.texHowToPlay = Tex("texHowToPlay");
		menu.texCreditsEng = Tex("texCreditsEng");
		menu.texCreditsTr = Tex("texCreditsTr");
		menu.texSupport = Tex("texSupport");
		menu.gs = new GUIStyle();
		menu.gsButton = new GUIStyle();
		menu.gsLangEnglish = Style("gsLangEnglish");
		menu.gsLangTurkish = Style("gsLangTurkish");
		menu.gsVeltatecWebsiteButton = Style("gsVeltatecWebsiteButton");
		menu.gsVeltatecEmailButton = Style("gsVeltatecEmailButton");
		menu.gsVeltatecFacebook = Style("gsVeltatecFacebook");
		// The menu has no game manager, so its player and that player's fireball get gm null.
		menu.player = Player(a_camera, inputManager, null);
		menu.weight = menu.player.weight;
	}

	static void BuildGame()
	{
		A_Camera a_camera = MakeCamera(0.5f);
		ScreenOverlay overlay = a_camera.gameObject.AddComponent<ScreenOverlay>();

		A_GameManager gm = Make("GameManager").AddComponent<A_GameManager>();
		gm.a_camera = a_camera;
		gm.waves = new[]
		{
			new A_Wave { iMinionAmount = 6, iMinionDifficulty = 2, iNemesisDifficulty = 1, iColossusDifficulty = 1 },
			new A_Wave { iMinionAmount = 10, iMinionDifficulty = 5, iNemesisDifficulty = 4 },
			new A_Wave { iMinionAmount = 14, iMinionDifficulty = 8, iNemesisDifficulty = 7, iColossusDifficulty = 6 },
		};
		A_InputManager inputManager = Make("InputManager").AddComponent<A_InputManager>();
		// Made before the enemies and bosses, which all take this player.
		A_Player player = gm.player = Player(a_camera, inputManager, gm);

		// The minions, made by the game manager from this prefab.
		GameObject enemyGo = Make("Enemy");
		enemyGo.isPrefab = true;
		// Only enemies have drag: each physics step divides their velocity by 1 + dt, about 0.98
		// at a step of 0.02.
		Body(enemyGo, 0.6f, false, 1);
		Sound(enemyGo);
		A_Enemy enemy = enemyGo.AddComponent<A_Enemy>();
		Turning(enemy, enemyGo);
		enemy.spriteDeadLeft = Spr("spriteDeadLeft");
		enemy.spriteDeadRight = Spr("spriteDeadRight");
		enemy.fMinMovementForce = 3;
		enemy.fMinHitSpeedMagnitude = 5;
		enemy.shining = Shining(enemyGo);
		enemy.explosionParticle = Child(enemyGo, "Explosion").AddComponent<ParticleSystem>();
		enemy.hitParticle = Child(enemyGo, "Hit").AddComponent<ParticleSystem>();
		enemy.acHit = Clips("acHit");

		// At x 20, four units past the right edge of the view at 16.
		A_EnemyCreator enemyCreator = gm.enemyCreator = Make("EnemyCreator", 20, 9).AddComponent<A_EnemyCreator>();
		enemyCreator.player = player;
		enemyCreator.enemyPrefab = enemy;
		enemyCreator.fRandomYoffsetLength = 7;
		enemyCreator.fMinDistanceFromPlayer = 6;
		enemyCreator.EnemyParentGroup = Make("Enemies").transform;
		enemyCreator.gm = gm;

		// The nemesis waits off the right edge with its own fireball.
		GameObject nemesisGo = Make("Nemesis", 26, 10);
		// Kinematic, so gravity does not pull it from its waiting place at x 26, ten units past
		// the edge.
		Body(nemesisGo, 1, true);
		Sound(nemesisGo);
		// The player and the game manager hold this same nemesis, as they do the colossus below.
		A_EnemyCopter nemesis = player.nemesis = gm.nemesis = nemesisGo.AddComponent<A_EnemyCopter>();
		Turning(nemesis, nemesisGo);
		nemesis.player = player;
		nemesis.gm = gm;
		nemesis.fSpeedForMovingToTarget = 5;
		nemesis.fMinimumY = 3;
		nemesis.fNemesisCallDelay = 10;
		nemesis.acHit = Clips("acHit");
		nemesis.acHiss = Clip("acHiss");
		nemesis.hitParticle = Child(nemesisGo, "Hit").AddComponent<ParticleSystem>();
		// Neither the player's nor active; it hangs at (26, 5).
		nemesis.weight = Weight<A_Weight>("NemesisWeight", nemesisGo, gm, false, false);

		// The colossus is parked off the left edge by its own Start.
		GameObject colossusGo = Make("Colossus", -26, 9);
		Body(colossusGo, 3, true);
		Show(colossusGo, Spr("spriteColossus"));
		Sound(colossusGo);
		A_EnemyColossus colossus = player.colossus = gm.colossus = colossusGo.AddComponent<A_EnemyColossus>();
		// Given in world coordinates: the eye sits 2 right of and 1 above the colossus at (-26,
		// 9).
		colossus.transformEye = Make("Eye", -24, 10, colossusGo).transform;
		colossus.player = player;
		colossus.gm = gm;
		colossus.hitParticle = Child(colossusGo, "Hit").AddComponent<ParticleSystem>();
		colossus.minHealth = 200;
		colossus.maxHealth = 1000;
		colossus.acHit = Clips("acHit");
		colossus.acHiss = Clip("acHiss");
		colossus.fCallDelay = 30;

		// The bullet starts where the eye is and is not a child of the colossus.
		GameObject bulletGo = Make("ColossusBullet", -24, 10);
		Body(bulletGo, 0.4f, false);
		Sound(bulletGo);
		A_ColossusBullet bullet = colossus.bullet = bulletGo.AddComponent<A_ColossusBullet>();
		bullet.gm = gm;
		bullet.particle = Child(bulletGo, "BulletFire").AddComponent<ParticleSystem>();
		// The bullet's sprite sits on its fire particle, not on the bullet object.
		Show(bullet.particle.gameObject, Spr("spriteBullet"));
		bullet.explosionParticle = Child(bulletGo, "BulletExplosion").AddComponent<ParticleSystem>();
		bullet.fSpeed = 10;
		bullet.fDamage = 5;
		bullet.acGetFired = Clip("acGetFired");

		// Power-ups in the order of the debug keys 1 to 4.
		A_PowerupManager powerupManager = gm.powerupManager = Make("PowerupManager").AddComponent<A_PowerupManager>();
		Sound(powerupManager.gameObject);
		powerupManager.gm = gm;
		powerupManager.iPowerupCreationProbability = 30;
		powerupManager.acPickedByPlayer = Clip("acPickedByPlayer");
		powerupManager.acPickedByNemesis = Clip("acPickedByNemesis");
		powerupManager.acBroken = Clip("acBroken");
		powerupManager.bIsKeyboardDebugActive = true;
		// So key Alpha3 picks the health power-up.
		powerupManager.powerUps = new A_Powerup[]
		{
			Powerup<A_PowerupBomb>("PowerupBomb", powerupManager),
			Powerup<A_PowerupBonusWeight>("PowerupBonusWeight", powerupManager),
			Powerup<A_PowerupHealth>("PowerupHealth", powerupManager),
			Powerup<A_PowerupSlowTime>("PowerupSlowTime", powerupManager),
		};

		A_WeightsDouble weightsDouble = gm.weightsDouble = Weight<A_WeightsDouble>("BonusWeight", player.gameObject, gm, true, false);
		// Hangs under the player at (0, 5) and is made inactive only after all its fields are set.
		weightsDouble.gameObject.SetActive(false);

		A_TimeManipulation timeManipulation = gm.timeManipulation = Make("TimeManipulation").AddComponent<A_TimeManipulation>();
		timeManipulation.gm = gm;
		timeManipulation.asMusic = Sound(timeManipulation.gameObject, Clip("acMusic"));
		timeManipulation.cameraScreenOverlay = overlay;

		A_HUD hud = timeManipulation.hud = Make("HUD").AddComponent<A_HUD>();
		hud.gm = gm;
		hud.texFrozenTime = Tex("texFrozenTime");
		hud.gs = new GUIStyle();

		A_BackgroundScrollManager background = Make("Background").AddComponent<A_BackgroundScrollManager>();
		background.gm = gm;
		// The far layer, at sortingOrder -2, draws behind the near one at -1.
		background.backgroundLayers = new[] { Layer("BackgroundFar", 0.5f, false, -2), Layer("BackgroundNear", 2, true, -1) };

		Make("FpsCounter").AddComponent<A_FpsCounter>();

		GameObject ground = Make("Ground", 0, 0);
		// 64 by 1 around the origin: x from -32 to 32, twice the view's width, and y from -0.5 to
		// 0.5, so its top is half a unit above the view's bottom.
		ground.AddComponent<BoxCollider2D>().size = new Vector2(64, 1);
	}

	static A_Powerup Powerup<T>(string name, A_PowerupManager manager) where T : A_Powerup, new()
	{
		GameObject go = Make(name);
		Body(go, 0.8f, false);
		Show(go, Spr("sprite" + name));
		T powerup = go.AddComponent<T>();
		powerup.manager = manager;
		// Made inactive only after its manager is set.
		go.SetActive(false);
		return powerup;
	}

	/// <summary>A layer of two copies of a sprite as wide as the view, from its left edge.</summary>
	static A_BackgroundLayer Layer(string name, float fSpeed, bool bIsConstantlyMoving, int iSortingOrder)
	{
		// At the left edge and vertical middle of the view, so the 32 by 18 sprite with its pivot
		// on the left covers x -16 to 16 and y 0 to 18.
		GameObject go = Make(name, -16, 9);
		A_BackgroundLayer layer = go.AddComponent<A_BackgroundLayer>();
		layer.fSpeed = fSpeed;
		layer.bIsConstantlyMoving = bIsConstantlyMoving;
		layer.A = Show(Child(go, name + "A"), Spr("sprite" + name, 32, 18));
		layer.A.sortingOrder = iSortingOrder;
		layer.B = Show(Child(go, name + "B"), null);
		return layer;
	}
}

using DG.Tweening;
using DG.Tweening.Core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pachinko ("coinchinko") screen: the machine GUIScenes[9] (boards of pins, the coin dropper, carts,
/// ground, walls, cameras) and its GUI GUIScenes[10] (intro, drop button, in-drop counters, results, buy panel).
/// The board is laid out for the plain box physics: the coin leaves the sweeping dropper with sideways speed and
/// keeps it (no friction, walls return it), so it never rests on a pin top; pins are 0.4 wide, 2.4 apart in rows
/// offset by half, so a coin stopped sideways beside a pin (or a wall) falls clear of the rows below, and every
/// drop reaches a cart or the ground.
/// </summary>
public static class PachinkoScreen
{
	const int Stories = 3, RowsPerStory = 3;
	const float PinSpacing = 2.4f, RowSpacing = 1.2f, TopRow = 10f, HalfWidth = 6f;

	static GUIPachinko gui;
	static GameObject machine;
	static Camera machineCamera;

	/// <summary>The machine root, GUIScenes[9]; built before its GUI (BuildGui wires the two together).</summary>
	public static GameObject Build(Transform p)
	{
		GameObject root = Make.Obj("PACHINKO", p);
		Transform r = root.transform;
		PachinkoController controller = root.Add<PachinkoController>();
		root.Add<PachinkoCartMultiplier>();

		Rigidbody coin = Dropper(r, root);
		GameObject track = Make.Obj("TrackCoin", r);
		track.transform.localPosition = new Vector3(0f, TopRow, 0f);
		TrackCoin tracker = track.Add<TrackCoin>();
		tracker.trackingObject = coin.transform;
		tracker.pachinkoMachine = r;
		Cameras(r, track.transform);

		controller.pachinkoElements = Board(r);
		Enclosure(r);
		Make.Obj("CartParticles", r, typeof(ParticleSystem), typeof(CartParticles));
		machine = root;
		return root;
	}

	/// <summary>The coin dropper sweeping above the board, holding the coin until the drop.</summary>
	static Rigidbody Dropper(Transform r, GameObject root)
	{
		GameObject dropper = Make.Obj("CoinDropper", r);
		dropper.transform.localPosition = new Vector3(-4f, TopRow + 2f, 0f);
		DOTweenAnimation sweep = dropper.Add<DOTweenAnimation>();
		sweep.animationType = DOTweenAnimationType.LocalMove;
		sweep.endValueV3 = new Vector3(4f, TopRow + 2f, 0f);
		sweep.duration = 1.6f;
		sweep.easeType = Ease.Linear;
		sweep.loops = -1;
		sweep.loopType = LoopType.Yoyo;
		sweep.autoKill = false;

		GameObject coin = Make.Obj("Coin", dropper.transform);
		coin.tag = "coin";
		Rigidbody rb = coin.Add<Rigidbody>();
		rb.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		BoxCollider box = coin.Add<BoxCollider>();
		box.size = new Vector3(0.6f, 0.6f, 0.2f);
		box.sharedMaterial = new PhysicMaterial { bounciness = 0f, bounceCombine = PhysicMaterialCombine.Maximum, dynamicFriction = 0f, frictionCombine = PhysicMaterialCombine.Minimum };
		coin.Add<PachinkoDropCoin>();

		DropPachinkoCoin drop = dropper.Add<DropPachinkoCoin>();
		drop.coinRB = rb;
		drop.pachinkoScene = root;
		return rb;
	}

	/// <summary>The follow camera (with the fast-forward effect) and the camera for the share picture.</summary>
	static void Cameras(Transform r, Transform track)
	{
		GameObject cam = Make.Obj("PachinkoCamera", r);
		cam.transform.localPosition = new Vector3(0f, TopRow - 4f, -20f);
		machineCamera = ProgressScene.Camera(cam);
		cam.Add<_c_FollowCamera>().target = track;
		cam.Add<CameraFilterPack_TV_VHS_Rewind>().enabled = false;

		GameObject shot = Make.Obj("ShotCamPachinko", r);
		shot.transform.localPosition = new Vector3(0f, TopRow - 4f, -24f);
		ProgressScene.Camera(shot, false);
		shot.Add<ShotCamPachinko>();
	}

	/// <summary>The boards (PachinkoStory), each a band of staggered pin rows spawned from the pin prefab.</summary>
	static PachinkoStory[] Board(Transform r)
	{
		GameObject pin = PinPrefab();
		var stories = new PachinkoStory[Stories];
		for (int s = 0; s < Stories; s++)
		{
			GameObject story = Make.Obj("Story" + s, r);
			stories[s] = story.Add<PachinkoStory>();
			for (int row = 0; row < RowsPerStory; row++)
			{
				int n = s * RowsPerStory + row;
				float offset = n % 2 == 0 ? 0f : PinSpacing / 2f;
				for (int i = 0; -2 * PinSpacing + offset + i * PinSpacing < HalfWidth - 0.5f; i++)
				{
					GameObject spawner = Make.Obj("Pin" + n + "_" + i, story.transform);
					spawner.transform.localPosition = new Vector3(-2 * PinSpacing + offset + i * PinSpacing, TopRow - n * RowSpacing, 0f);
					spawner.Add<PinSpawner>().pinRoot = pin;
				}
			}
		}
		return stories;
	}

	/// <summary>A pin: its collider and bounce, and the pickups it can be turned into (each with its "vis").</summary>
	static GameObject PinPrefab()
	{
		GameObject pin = Make.Prefab("Pin");
		BoxCollider box = pin.Add<BoxCollider>();
		box.size = new Vector3(0.4f, 0.4f, 1f);
		box.sharedMaterial = new PhysicMaterial { bounciness = 0.3f };
		PachinkoPin p = pin.Add<PachinkoPin>();
		Transform t = pin.transform;
		p.typeRoot = Make.Obj("TypeRoot", t);
		p.typeRoot.Add<TextMeshPro>();
		p.typeRoot.Add<PinMultiplierType>();
		p.coin = Pickup("Coin", t);
		p.cart = Make.Obj("Cart", t);
		p.cherry = Pickup("Cherry", t);
		p.superCoin = Pickup("SuperCoin", t);
		p.card = Pickup("Card", t);
		GameObject vis = Make.Obj("PinVis", t);
		pin.Add<PinPermanentBounce>().dotAni = Punch(vis);
		return pin;
	}

	static GameObject Pickup(string name, Transform pin)
	{
		GameObject go = Make.Obj(name, pin);
		GameObject vis = Make.Obj("vis", go.transform);
		Punch(vis);
		vis.Add<PachinkoCoinVisualBounce>();
		return go;
	}

	static DOTweenAnimation Punch(GameObject go)
	{
		DOTweenAnimation a = go.Add<DOTweenAnimation>();
		a.animationType = DOTweenAnimationType.PunchScale;
		a.endValueV3 = new Vector3(0.3f, 0.3f, 0.3f);
		a.duration = 0.3f;
		a.autoPlay = a.autoKill = false;
		return a;
	}

	/// <summary>Walls, the carts at the bottom (their "cartCollider" triggers), the "groundCollider" trigger and the floor.</summary>
	static void Enclosure(Transform r)
	{
		float bottom = TopRow - (Stories * RowsPerStory - 1) * RowSpacing;
		var wall = new PhysicMaterial { bounciness = 1f };
		for (int side = -1; side <= 1; side += 2)
		{
			BoxCollider w = Make.Obj(side < 0 ? "WallLeft" : "WallRight", r).Add<BoxCollider>();
			w.transform.localPosition = new Vector3(side * (HalfWidth + 0.5f), TopRow / 2f, 0f);
			w.size = new Vector3(1f, TopRow + 12f, 1f);
			w.sharedMaterial = wall;
		}
		float[] carts = { -2 * PinSpacing, PinSpacing / 2f };
		for (int i = 0; i < carts.Length; i++)
		{
			GameObject cart = Make.Obj("Cart" + i, r, typeof(Animation));
			cart.transform.localPosition = new Vector3(carts[i], bottom - 2f, 0f);
			PachinkoCartAnimationHandler handler = cart.Add<PachinkoCartAnimationHandler>();
			handler.checkCamera = machineCamera;
			GameObject catcher = Make.Obj("cartCollider", cart.transform);
			catcher.layer = 27;
			BoxCollider c = catcher.Add<BoxCollider>();
			c.size = new Vector3(2f, 0.5f, 1f);
			c.isTrigger = true;
		}
		BoxCollider ground = Make.Obj("groundCollider", r).Add<BoxCollider>();
		ground.transform.localPosition = new Vector3(0f, bottom - 2.8f, 0f);
		ground.size = new Vector3(2f * HalfWidth, 0.5f, 1f);
		ground.isTrigger = true;
		BoxCollider floor = Make.Obj("Floor", r).Add<BoxCollider>();
		floor.transform.localPosition = new Vector3(0f, bottom - 3.6f, 0f);
		floor.size = new Vector3(2f * HalfWidth, 0.5f, 1f);
	}

	/// <summary>The GUI root, GUIScenes[10], with GUIPachinko; the guy and bubble stand in the machine.</summary>
	public static GameObject BuildGui(Transform c)
	{
		GameObject root = Make.Ui("PACHINKO_GUI", c);
		Transform r = root.transform;
		gui = root.Add<GUIPachinko>();
		gui.pachinkoMachine = machine;
		gui.pachinkoController = machine.GetComponent<PachinkoController>();
		gui.ffFX = machine.GetComponentInChildren<CameraFilterPack_TV_VHS_Rewind>(true);

		GameObject intro = Hidden("Intro", r);
		Make.Ui("SkipIntroArea", intro.transform, typeof(Image), typeof(GUI_CancelPachinkoIntroArea));
		gui.introVisible = new[] { intro };
		gui.startVisible = new GameObject[0];

		gui.dropButton = Hidden("PachinkoDropButton", r, typeof(Image));
		gui.dropButton.Add<Button>().onClick.AddListener(gui.PachinkoDrop);
		Punch(gui.dropButton);

		GameObject hud = Hidden("InDrop", r);
		gui.inDropCoins = Counter("InDropCoins", hud.transform, typeof(PachinkoCoinCounter));
		gui.inDropCherry = Counter("InDropCherry", hud.transform, typeof(GUIPachinkoCherry));
		gui.GUIMultiplierCart = Counter("MultiplierCart", hud.transform, typeof(GUIPachinkoCart));
		gui.gameVisible = new[] { hud };

		gui.doneVisible = new[] { Result(r), Guy(machine.transform), gui.pachinkoBubble };
		gui.buyPachinko = BuyPanel(r);
		Make.Ui("PachinkoBack", r, typeof(Image), typeof(GUI_GlobalBack));
		return root;
	}

	static GameObject Hidden(string name, Transform parent, params System.Type[] components)
	{
		GameObject go = Make.Ui(name, parent, components);
		go.SetActive(false);
		return go;
	}

	/// <summary>A counter text that pops (its DOTweenAnimation) when its value changes.</summary>
	static GameObject Counter(string name, Transform parent, System.Type counter)
	{
		GameObject go = Make.Text(name, parent).gameObject;
		Punch(go);
		go.AddComponent(counter);
		return go;
	}

	/// <summary>The result texts: the cart multiplier banner, the coins won, the coin total counting up, teasers.</summary>
	static GameObject Result(Transform r)
	{
		GameObject result = Hidden("Result", r);
		Transform t = result.transform;
		gui.scoreType = Make.Ui("ScoreType", t);
		gui.multiEnd = Make.Ui("MultiEnd", t);
		gui.multiCart = Make.Ui("MultiCart", gui.multiEnd.transform, typeof(Image));
		gui.multiX = Make.Text("MultiX", gui.multiEnd.transform, "x").gameObject;
		gui.multiScoreType = Make.Text("MultiScoreType", gui.multiEnd.transform).gameObject;
		gui.multiScoreType.Add<PachinkoResultMulti>();
		gui.bothEnd = Make.Ui("BothEnd", t);
		Punch(gui.bothEnd);
		gui.bothScoreType = Make.Text("CoinsWon", gui.bothEnd.transform).gameObject;
		gui.bothMessageType = Make.Ui("BothMessageType", gui.bothEnd.transform);
		gui.bothSorry = Make.Ui("BothSorry", gui.bothEnd.transform);
		gui.endCoins = Make.Text("EndCoins", t).gameObject;
		gui.endCoins.Add<GUICoinsPachinko>();
		gui.buyCardsTeaser = Make.Ui("BuyCardsTeaser", t);
		gui.bottomBarShare = Make.Ui("BottomBarShare", t);
		gui.shareMiddle = Make.Ui("ShareMiddle", t);
		return result;
	}

	/// <summary>The pachinko guy and his speech bubble (the result comment), in the machine.</summary>
	static GameObject Guy(Transform machine)
	{
		gui.pachinkoGuy = Make.Obj("PachinkoGuy", machine);
		gui.pachinkoBubble = Make.Obj("PachinkoBubble", gui.pachinkoGuy.transform);
		gui.pachinkoBubble.Add<TextMeshPro>();
		gui.pachinkoBubble.Add<PachinkoBubbleText>();
		return gui.pachinkoGuy;
	}

	/// <summary>The buy screen: drops left and pack size, USE while drops are left, otherwise BUY (the store's price).</summary>
	static GameObject BuyPanel(Transform r)
	{
		GameObject panel = Hidden("BuyPachinko", r);
		Transform t = panel.transform;
		Make.Text("DropsLeft", t).gameObject.Add<GUI_CoinchinkoDropsLeft>();
		Make.Text("PackAmount", t).gameObject.Add<GUI_CoinchinkoPackAmount>();

		GameObject use = Make.Ui("UseDrop", t, typeof(Image));
		GUI_BuyToCoinchinko useDrop = use.Add<GUI_BuyToCoinchinko>();
		useDrop.changeScene = false;
		use.Add<Button>().onClick.AddListener(useDrop.BuyCoinchinko);

		GameObject buy = Make.Ui("BuyDrops", t, typeof(Image));
		Button buyButton = buy.Add<Button>();
		GUI_Button_BuyCoinchchinkoDrops buyDrops = buy.Add<GUI_Button_BuyCoinchchinkoDrops>();
		buyDrops.changeScene = false;
		buyDrops.tm = Make.Text("Price", buy.transform);
		buyButton.onClick.AddListener(buyDrops.ClickButton);

		GUI_ManageCoinchinkoDropButtons manage = panel.Add<GUI_ManageCoinchinkoDropButtons>();
		manage.USE = use;
		manage.BUY = buy;
		return panel;
	}

	/// <summary>The start screen's ways into pachinko: a free drop, and the paid drops' buy screen.</summary>
	public static void StartButtons(Transform start)
	{
		Make.Ui("PachinkoButton", start, typeof(Image), typeof(GUI_ToPachinko));
		Make.Ui("PachinkoBuyButton", start, typeof(Image), typeof(GUIButtonToCoinhinkoBuyCoinchinko));
	}
}

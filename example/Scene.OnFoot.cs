// What the on-foot jobs (B1-B6) add to scene 0: the reach of the hero's strike sphere and its aim
// probe, a road and a pond behind the hero, a money pickup and the seven bonus props to its left,
// and two pedestrians: an unarmed one who fights, just in front of the hero, and an armed one
// farther off, each with the loot it drops.
using UnityEngine;
using UnityEngine.AI;

public static partial class Scene
{
	static partial void AddOnFoot()
	{
		Hero.GetComponent<SphereCollider>().center = new Vector3(0f, 0f, 0.9f);  // reaches a man 1.4 ahead
		Hero.bullet = Trigger("HeroBullet", Hero.gameObject, "BulletPlayer", new Vector3(0f, 0f, 10f), new Vector3(1f, 2f, 20f));
		Hero.bullet.AddComponent<Rigidbody>().isKinematic = true;  // its own body: what it touches is not the hero's
		Trigger("Road", city, "Untagged", new Vector3(5f, 0f, -1f), new Vector3(20f, 1f, 2f)).layer = LayerMask.NameToLayer("Road");
		Trigger("Pond", city, "Untagged", new Vector3(5f, 0f, -10f), new Vector3(20f, 1f, 14f)).layer = LayerMask.NameToLayer("Water");
		MoneyTake money = Trigger("MoneyPickup", city, "Untagged", new Vector3(1f, 0f, 5f), Vector3.one).AddComponent<MoneyTake>();
		money.gameScript = Game;
		money.nextWayPoint = 1;
		int[] quantity = { 25, 0, 10, 10, 50, 10, 15 };  // kind 1..7: health, bat, pistol, rifle, automat, ammo, health
		for (int kind = 1; kind <= 7; kind++)
		{
			ThingForBonus bonus = Trigger("Bonus" + kind, city, "Untagged", new Vector3(-2f * kind, 0f, 5f), Vector3.one).AddComponent<ThingForBonus>();
			bonus.gameObject.AddComponent<AudioSource>();
			bonus.propID = kind;
			bonus.propQuantity = quantity[kind - 1];
		}

		GameObject people = Obj("StreetPeople", city);
		PopulationMove fighter = Person("StreetFighter", people, new Vector3(5f, 0f, 7.2f));
		Vector3 behind = new Vector3(0f, 0f, -0.6f);  // out of reach of the blow that fells him
		fighter.moneyPack = Trigger("FighterMoney", fighter.gameObject, "Untagged", behind, Vector3.one);
		fighter.moneyPack.AddComponent<MoneyTake>().moneyQuantity = 50;
		fighter.batForTake = Trigger("FighterBat", fighter.gameObject, "Bat", behind, Vector3.one);
		fighter.bulletMag = Trigger("FighterMag", fighter.gameObject, "BulletMag", behind, Vector3.one);
		fighter.bulletsMagCount = 1;

		PopulationMove gunman = Person("Gunman", people, new Vector3(-10f, 0f, 20f));
		gunman.isHavePistol = true;
		gunman.gameObject.AddComponent<AudioSource>();  // the sixth: armed alert
		gunman.pistol = Obj("GunmanPistol", gunman.gameObject);
		gunman.bulletPosition = Obj("GunmanMuzzle", gunman.pistol);
		gunman.bullet = Trigger("GunmanBullet", gunman.pistol, "BulletPolice", Vector3.zero, new Vector3(0.2f, 0.2f, 1f));
		Rigidbody shot = gunman.bullet.AddComponent<Rigidbody>();
		shot.mass = 0.01f;
		shot.isKinematic = true;
		gunman.pistolForTake = Trigger("GunmanPistolDrop", gunman.gameObject, "Pistol", Vector3.zero, Vector3.one);
	}

	// A box trigger of that size at that local position.
	static GameObject Trigger(string name, GameObject parent, string tag, Vector3 position, Vector3 size)
	{
		BoxCollider box = Add<BoxCollider>(name, parent);
		box.isTrigger = true;
		box.size = size;
		box.transform.localPosition = position;
		box.tag = tag;
		return box.gameObject;
	}

	// A pedestrian, standing where placed until put on a lane: body, strike sphere, blood, sounds
	// (strike, pain, pain, insult, help) and a visible mesh.
	static PopulationMove Person(string name, GameObject parent, Vector3 position)
	{
		GameObject man = Obj(name, parent);
		man.transform.position = position;
		man.tag = "Enemy";  // his strike sphere hurts the hero
		man.layer = LayerMask.NameToLayer("PeopleWalking");
		man.AddComponent<Animator>();
		man.AddComponent<NavMeshAgent>().speed = 1.5f;
		Rigidbody body = man.AddComponent<Rigidbody>();
		body.mass = 70f;
		body.drag = 5f;  // a shove slides him a metre or two
		man.AddComponent<BoxCollider>();
		SphereCollider strike = man.AddComponent<SphereCollider>();
		strike.isTrigger = true;
		strike.center = new Vector3(0f, 0f, 0.9f);
		for (int i = 0; i < 5; i++)
			man.AddComponent<AudioSource>();
		Add<ParticleSystem>(name + "Blood", man);
		Add<MeshRenderer>(name + "Body", man);
		PopulationMove person = man.AddComponent<PopulationMove>();
		person.destinationPlayer = Hero.transform;
		person.startAnimationState = 0;
		return person;
	}
}

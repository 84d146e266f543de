/*
 * Exercises the fighter behaviours through the Play base class: every test first calls Load or
 * QuietLevel, places prefab copies with Spawn and Target, advances time with Run, and then checks
 * health read through HP, tags, velocities and clones found by name. A destroyed object compares
 * equal to null through UnityEngine.Object's overloaded ==, so `x == null` after a Run means the
 * object was destroyed. The tests share the engine's static state, so their checks rely on
 * starting from a fresh Load or QuietLevel.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class FighterTests : Play
{
	/// <summary>
	/// Lasers travel along their negative forward axis, as the aim checks in LevelTests assert, so
	/// this rotation sends a laser spawned at the origin toward +z, where the targets sit.
	/// </summary>
	static readonly Quaternion North = Quaternion.LookRotation(-Vector3.forward);

	[Fact]
	public void LaserHitsAnEnemyForTenAndLeavesParticlesOrVanishesAfterTwoSeconds()
	{
		Load("Test");
		GameObject enemy = Target("Enemy", new Vector3(0, 0, 10));
		// Lets the target run one frame before the laser arrives.
		Run(1 / 60f);
		GameObject laser = Spawn("Laser", Vector3.zero, North);
		Run(0.2f);
		// Enemy targets start at 50, so 40 is exactly one hit of 10; the hit also pushes the
		// target along +z, the laser's direction of travel.
		Assert.Equal(40, HP(enemy));
		Assert.True(enemy.GetComponent<Rigidbody>().velocity.z > 0);
		Assert.True(laser == null);
		Assert.NotNull(GameObject.Find("Laser Hit(Clone)"));

		// Fired toward -z, this laser meets nothing. It must still exist after 1.9 seconds and be
		// gone 0.2 seconds later, so its lifetime lies between those two times.
		GameObject stray = Spawn("Laser", Vector3.zero, Quaternion.LookRotation(Vector3.forward));
		Run(1.9f);
		Assert.True(stray != null);
		Run(0.2f);
		Assert.True(stray == null);
		// The Laser Hit left by the first shot is now at least 2.1 seconds old and must have been
		// removed as well.
		Assert.Null(GameObject.Find("Laser Hit(Clone)"));
	}

	[Fact]
	public void ContactDamageOnlyHurtsTheOtherSide()
	{
		Load("Test");
		GameObject friend = Target("Friend", new Vector3(0, 0, 10));
		GameObject enemy = Target("Enemy", new Vector3(20, 0, 10));
		Run(1 / 60f);
		Spawn("Laser", Vector3.zero, North);
		// Each laser goes to the target of its own side: the Laser to the Friend and the RedLaser
		// to the Enemy. Both targets keeping 50 shows that a laser harms only the other side.
		Spawn("RedLaser", new Vector3(20, 0, 0), North);
		Run(0.2f);
		Assert.Equal(50, HP(friend));
		Assert.Equal(50, HP(enemy));
		Spawn("RedLaser", Vector3.zero, North);
		Run(0.2f);
		Assert.Equal(40, HP(friend));

		// Each cube sits half a unit from a target along z. After one frame the Red cube has left
		// the Enemy at 50 and taken the Friend from 40 to 0.
		Spawn("Red Shooter Cube", new Vector3(20, 0, 10.5f), Quaternion.identity);
		Spawn("Red Shooter Cube", new Vector3(0, 0, 10.5f), Quaternion.identity);
		Run(1 / 60f);
		Assert.Equal(50, HP(enemy));
		Assert.Equal(0, HP(friend));
	}

	[Fact]
	public void CubeInfoGivesHpByTagAndThePlayerTwoHundred()
	{
		GameObject player = QuietLevel();
		GameObject neutral = Target("Untagged", Vector3.zero);
		// Spawned 50 units up.
		GameObject blue = Spawn("Blue Shooter Cube", new Vector3(0, 50, 0), Quaternion.identity);
		Run(1 / 60f);
		Assert.Equal(200, HP(player));
		Assert.Equal(100, HP(neutral));
		Assert.Equal(50, HP(blue));
	}

	[Fact]
	public void CubeChasesTheNearestEnemyOrRocketAndDiesIntoDebris()
	{
		Load("Test");
		GameObject cube = Spawn("Red Shooter Cube", Vector3.zero, Quaternion.identity);
		GameObject near = Target("Friend", new Vector3(0, 60, 0));
		// The only Friend is 60 units up, so after half a second the cube should be climbing
		// toward it.
		Run(0.5f);
		Assert.True(cube.GetComponent<Rigidbody>().velocity.y > 0.1f);
		// This second Friend is 90 units away, farther than the first at 60, so the nearest target
		// must not change.
		Target("Friend", new Vector3(0, 0, -90));
		Run(1 / 60f);
		var find = cube.GetComponent<FindEnemy>();
		Assert.Same(near, find.nearestEnemy);
		Run(0.1f);
		// A z speed of about zero shows that the cube is not pulled toward the far target.
		Assert.Equal(0, cube.GetComponent<Rigidbody>().velocity.z, 3);
		// A BluRocket 5 units off becomes the nearest target, so a Red cube hunts rockets as well
		// as Friends.
		GameObject rocket = Target("BluRocket", cube.transform.position + new Vector3(5, 0, 0));
		Run(1 / 60f);
		Assert.Same(rocket, find.nearestEnemy);

		cube.GetComponent<CubeInfo>().HP = 0;
		Run(1 / 60f);
		Assert.True(cube == null);
		Assert.NotNull(GameObject.Find("PlayDeath(Clone)"));
		Assert.Equal("Red", GameObject.Find("Babies(Clone)").tag);
	}

	[Fact]
	public void CubeLosesHpFarFromTheCentre()
	{
		Load("Test");
		GameObject cube = Spawn("Blue Shooter Cube", new Vector3(500, 0, 0), Quaternion.identity);
		Run(1);
		// Starting from 50, one second at 500 units out leaves about 40, roughly 10 HP per second
		// at that distance.
		Assert.InRange(HP(cube), 39, 41);
	}

	[Fact]
	public void FindEnemyWithSightSkipsEnemiesBehindABoxOffItsOwnLayer()
	{
		Load("Test");
		GameObject rocket = Spawn("Effects/Rocket", Vector3.zero, Quaternion.identity);
		rocket.tag = "RedRocket";
		rocket.GetComponent<FindEnemy>().enemyTag = "Friend";
		GameObject near = Target("Friend", new Vector3(10, 0, 0));
		GameObject far = Target("Friend", new Vector3(0, 0, -20));
		var wall = new GameObject("Wall") { layer = rocket.layer };
		wall.AddComponent<BoxCollider>().size = new Vector3(1, 5, 5);
		// The wall stands between the rocket and the near target at x = 10. While it is on the
		// rocket's own layer, it does not hide that target.
		wall.transform.position = new Vector3(5, 0, 0);
		Run(1 / 60f);
		Assert.Same(near, rocket.GetComponent<FindEnemy>().nearestEnemy);
		// On layer 0 the same wall blocks the line to the near target, so the Friend 20 units off
		// along -z is chosen instead.
		wall.layer = 0;
		Run(1 / 60f);
		Assert.Same(far, rocket.GetComponent<FindEnemy>().nearestEnemy);
	}

	[Fact]
	public void FightersShootLasersAtTheirEnemiesAndRocketsWithinRange()
	{
		Load("Test");
		// Finds the first seed whose first Random.Range(0, 1000f) draw is under 0.5. Reseeding
		// with it just before Run makes that value the first draw of the run.
		int seed = Enumerable.Range(0, 100000).First(s => { Random.InitState(s); return Random.Range(0, 1000f) < 0.5f; });
		GameObject target = Target("Friend", new Vector3(0, 0, 60));
		GameObject red = Spawn("Red Shooter Cube", Vector3.zero, Quaternion.identity);
		Random.InitState(seed);
		Run(1);
		Assert.NotEmpty(Object.FindObjectsOfType<RedLaser>());
		// At 60 units from its target the cube fires lasers and no rockets; moved to 30 units, it
		// fires a rocket within two frames.
		Assert.Equal(0, Count("RedRocket"));

		red.transform.position = new Vector3(0, 0, 30);
		red.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Run(2 / 60f);
		GameObject rocket = GameObject.FindGameObjectWithTag("RedRocket");
		Assert.Equal("Friend", rocket.GetComponent<FindEnemy>().enemyTag);

		Spawn("Blue Shooter Cube", new Vector3(0, 60, 0), Quaternion.identity);
		Run(1);
		Assert.NotEmpty(Object.FindObjectsOfType<Laser>());
	}

	[Fact]
	public void RocketExplodesOnContactHurtingAndLeavingItsTrail()
	{
		GameObject player = QuietLevel();
		GameObject rocket = Spawn("Effects/Rocket", player.transform.position - new Vector3(0, 4, 0), Quaternion.identity);
		rocket.tag = "RedRocket";
		rocket.GetComponent<FindEnemy>().enemyTag = "Friend";
		Run(0.5f);
		Assert.True(rocket == null);
		// From 200 the blast must take between 50 and 150 and push the player up, away from the
		// rocket below it.
		Assert.InRange(HP(player), 50, 150);
		Assert.True(player.GetComponent<Rigidbody>().velocity.y > 0);
		Assert.Equal(Color.red, GameObject.Find("Boom(Clone)").GetComponent<Renderer>().material.GetColor("_Color"));
		GameObject trail = GameObject.Find("RocketTrail");
		// After the blast the trail stops looping, and one second later it is gone too.
		Assert.False(trail.GetComponent<ParticleSystem>().loop);
		Run(1);
		Assert.True(trail == null);
	}

	[Fact]
	public void RocketWithNoEnemyExplodesAfterTenSeconds()
	{
		Load("Test");
		GameObject rocket = Spawn("Effects/Rocket", Vector3.zero, Quaternion.identity);
		rocket.tag = "BluRocket";
		rocket.GetComponent<FindEnemy>().enemyTag = "Enemy";
		Run(9.9f);
		// The rocket must still exist at 9.9 seconds and be gone by 10.1 seconds.
		Assert.True(rocket != null);
		Run(0.2f);
		Assert.True(rocket == null);
		Assert.NotNull(GameObject.Find("Boom(Clone)"));
	}

	[Fact]
	public void CubeDebrisTakesItsSideColourFliesApartAndShrinksAway()
	{
		Load("Test");
		GameObject cube = Spawn("Blue Shooter Cube", Vector3.zero, Quaternion.identity);
		Run(1 / 60f);
		cube.GetComponent<CubeInfo>().HP = 0;
		Run(2 / 60f);
		CubeChildren[] babies = Object.FindObjectsOfType<CubeChildren>();
		Assert.Equal(4, babies.Length);
		Assert.All(babies, b => Assert.True(b.transform.parent == null && !b.red));
		Assert.All(babies, b => Assert.Equal(Color.cyan, b.GetComponent<Renderer>().material.GetColor("_Color")));
		Assert.All(babies, b => Assert.True(b.GetComponent<Rigidbody>().velocity.magnitude > 1));
		Run(2);
		// After two seconds the debris has shrunk to between 0.1 and 0.2 on x. After 3.1 more,
		// about five seconds in all, the debris and its effects are gone.
		Assert.InRange(babies[0].transform.localScale.x, 0.1f, 0.2f);
		Assert.NotNull(GameObject.Find("PlayDeath(Clone)"));
		Run(3.1f);
		Assert.Empty(Object.FindObjectsOfType<CubeChildren>());
		Assert.Null(GameObject.Find("Babies(Clone)"));
		Assert.Null(GameObject.Find("PlayDeath(Clone)"));
	}

	[Fact]
	public void PlayerBreaksApartWithFireTrails()
	{
		GameObject player = QuietLevel();
		player.GetComponent<CubeInfo>().HP = 0;
		Run(0.2f);
		Assert.True(player == null);
		Assert.NotNull(GameObject.Find("PlayDeath(Clone)"));
		PlayerChildren[] pieces = Object.FindObjectsOfType<PlayerChildren>();
		Assert.Equal(4, pieces.Length);
		Assert.All(pieces, p => Assert.True(p.transform.parent == null && p.GetComponent<Rigidbody>() != null));
		// Each of the four pieces must carry a FireTrail clone as a child, and none is left after
		// seven seconds.
		Assert.All(pieces, p => Assert.NotNull(p.transform.FindChild("FireTrail(Clone)")));
		Run(7);
		Assert.Empty(Object.FindObjectsOfType<PlayerChildren>());
	}
}

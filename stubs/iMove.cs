// Stand-in for the waypoint mover asset (outside code) that SniperEnemies drives: while started it moves
// its transform toward its waypoints at its speed, in order, or at random with LoopType.random.
using UnityEngine;

public class iMove : MonoBehaviour
{
	public enum LoopType
	{
		loop,
		random,
	}

	public LoopType looptype;
	public Transform[] waypoints = new Transform[0];
	public float speed = 4;
	bool moving;
	int current;

	public void StartMove ()
	{
		moving = true;
	}

	public void Stop ()
	{
		moving = false;
	}

	public void ChangeSpeed (float value)
	{
		speed = value;
	}

	protected void Update ()
	{
		if (!moving || waypoints.Length == 0)
			return;
		Vector3 way = waypoints [current].position - transform.position;
		float stride = speed * Time.deltaTime;
		if (way.magnitude > stride) {
			transform.position = transform.position + way * (stride / way.magnitude);
			return;
		}
		transform.position = waypoints [current].position;
		current = looptype == LoopType.random ? Random.Range (0, waypoints.Length) : (current + 1) % waypoints.Length;
	}
}

// The same mover on a parent that carries an enemy.
public class hoMove : iMove
{
}

/*
 * Spins an object each frame according to its RoataionType, scaling the y rotation by
 * GameManager.coolDownSpeed. Start schedules Invoke chains: Stop and Play toggle Rot for
 * RotateAndStop, Stop1 and Play1 toggle it and flip dir for InverseAndStop, and Rand rerolls Speed
 * each second for randdomSpeed.
 */
using UnityEngine;

public class RotateScript : MonoBehaviour
{
	public RoataionType Type;
	public Vector3 Speed;
	/// <summary>
	/// Rot starts false, so InverseAndStop stays still until the first Play1.
	/// </summary>
	bool Rot;
    public int dir = 1;

    // Use this for initialization
    void Start ()
	{

		switch (Type)
		{
			case RoataionType.JustRotation:
				break;
			case RoataionType.RotateAndStop:
				Rot = true;
				// Stop and Play alternate, with each phase lasting a random 0 to 2 s.
				Invoke ("Stop", Random.Range (0f, 2f));
				break;
            case RoataionType.InverseAndStop:
                // Stop1 flips dir before any rotation, so with dir 1 the first turn runs at -1.
                // Turns last 3 to 3.5 s, with pauses of 0.3 to 0.5 s between them.
                Invoke("Stop1", Random.Range(0f, 2f));
                break;
            case RoataionType.SineRoation:
                break;
            case RoataionType.randdomSpeed:
                InvokeRepeating("Rand", 1f, 1f);
                break;
        }
	}
    void Rand()
    {
        // Integer Random.Range excludes its maximum, giving 20 to 79 degrees per second; the x and
        // z speeds become 0.
        Speed = new Vector3(0,Random.Range(20, 80), 0);
        
    }
    // Update is called once per frame
    void Update ()
	{
		
		switch (Type)
		{
			case RoataionType.JustRotation:
                    transform.Rotate(Time.deltaTime * Speed.x, Time.deltaTime * Speed.y * GameManager.coolDownSpeed, Time.deltaTime * Speed.z);
                break;
			case RoataionType.RotateAndStop:
				{
					if(Rot == true)
                            transform.Rotate(Time.deltaTime * Speed.x, Time.deltaTime * Speed.y * GameManager.coolDownSpeed, Time.deltaTime * Speed.z);
				}
				break;
            case RoataionType.InverseAndStop:
                {
                        if (Rot == true)
                            transform.Rotate(Time.deltaTime * Speed.x, Time.deltaTime * Random.Range(20, 80) * dir * GameManager.coolDownSpeed, Time.deltaTime * Speed.z);
                    }
                break;
            case RoataionType.randdomSpeed:
                    transform.Rotate(Time.deltaTime * Speed.x, Time.deltaTime * Speed.y * GameManager.coolDownSpeed, Time.deltaTime * Speed.z);
                    break;
            case RoataionType.SineRoation:
                    break;
        }
	}

	void Stop ()
	{
		Rot = false;
		Invoke ("Play", Random.Range (0f, 2f));
	}

	void Play ()
	{
		Rot = true;
		Invoke ("Stop", Random.Range (0f, 2f));
	}
    void Stop1()
    {
        Rot = false;
        dir = -dir;
        Invoke("Play1", Random.Range(0.3f, 0.5f));
    }

    void Play1()
    {
        Rot = true;
        Invoke("Stop1", Random.Range(3f, 3.5f));
    }
}

public enum RoataionType
{
	JustRotation,
	RotateAndStop,
	InverseAndStop,
	SineRoation,
	randdomSpeed
}

/*
 * Spawns a subject's graphics, places it at distance on the local X axis, then spins it and orbits
 * it around a center every frame. Init does nothing unless graphics is set. It parents the object,
 * picks a small tilt for the orbit axis, mirrors even priorities to the negative side, adds a
 * trail from SolarSystem, then spawns moons. The spawner sets priority, and moons get their
 * parent, right after Instantiate and before the copy's own Start. This is why Init sees those
 * values.
 */
using UnityEngine;

public class Subject : MonoBehaviour
{
    //REFERENCES
    public string               ID;
    public string               group;
    public string               wiki;
    public string               nasa;

    public int                  priority;

    public TextAsset            description;

    public bool                 isResearchable;

    public bool                 isRotation;
    public bool                 isOrbiting;

    public float                distance;
    public Vector3              localScale;

    public Vector3              gravityCenter;
    public Vector3              overviewOffset;

    public Transform            parent;
    public GameObject           graphics;
    public Subject[]            moons;

    //HIDDEN VARIABLES
    public float                speedFactor = 1;

    private GameObject          runtimeGraphics;
    private float               speed = 10;

    private float               orbitingAngle;

    //METHODS
    //INIT
    private void Awake()
    {
        GetReferences();
    }
    private void Start()
    {
        Init();
    }

    private void GetReferences()
    {
        
    }
    public void Init()
    {
        if (!graphics) { return; }

        if (parent) { transform.SetParent(parent); }

        // The axis becomes (a, 1, a) with a in ±0.05, a tilt of at most about four degrees.
        orbitingAngle = Random.Range(-0.05f, 0.05f);

        runtimeGraphics = Instantiate(graphics, transform);
        
        // For example, with priority 2 and distance 30 the subject sits at -30, so neighbours
        // spawn on opposite sides.
        if  (priority % 2 == 0) { distance *= -1; }
        transform.localPosition = new Vector3(distance, 0, 0);

        transform.localScale = localScale;

        TrailRenderer trail = Instantiate(SolarSystem.instance.trail, runtimeGraphics.transform).GetComponent<TrailRenderer>();
        // For example, priority 3 gives a 30-second trail, longer for the slower outer subjects.
        trail.time = priority * speed * 1;

        Moons();
    }
    
    //UPDATE
    private void Update()
    {
        Day();

        Year();
    }

    private void Day()
    {
        if (!isRotation) { return; }

        transform.Rotate(0, -speed * speedFactor * Time.deltaTime, 0);
    }
    private void Year()
    {
        if (!isOrbiting) { return; }

        // Moons orbit their parent's current position, so they follow it along its own orbit.
        if (parent) { gravityCenter = transform.parent.position; }
        // For example, priority 4 turns at -2.5 degrees per scaled second, in the same direction
        // as the spin.
        transform.RotateAround(gravityCenter, new Vector3(orbitingAngle, 1, orbitingAngle), (-speed / priority) * speedFactor * Time.deltaTime);
    }

    private void Moons()
    {
        if (moons.Length == 0) { return; }

        for (int i = 0; i < moons.Length; i++)
        {
            Subject childrenPlanet = Instantiate(moons[i].gameObject).GetComponent<Subject>();
            childrenPlanet.parent = transform;
            // Moons are numbered from 1 within each parent.
            childrenPlanet.priority = 1 + i;
        }
    }
}

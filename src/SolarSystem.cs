/*
 * Speeds up time when it wakes, then copies each subject prefab at start and keeps the copies in
 * onlineSubjects for lookups. Each frame it brings the time scale back toward 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class SolarSystem : MonoBehaviour
{
    //REFERENCES
    public int                      frameRate;
    public Subject[]                subjects;
    public GameObject               trail;

    //HIDDEN VARIABLES
    public List<Subject>            onlineSubjects = new List<Subject>();

    public static SolarSystem       instance;

    //Methods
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
        // Update lowers this by the scaled frame time, so the drop is proportional to the scale
        // itself: at 60 fps it gets from 50 to 1 in about four real seconds.
        Time.timeScale = 50;

        instance = this;
    }
    private void Init()
    {
        if (subjects.Length == 0) { return; }

        for (int i = 0; i < subjects.Length; i++)
        {
            Subject planet = Instantiate(subjects[i].gameObject).GetComponent<Subject>();
            
            // Priorities start at 1 in array order. Subject divides orbit speed by priority and
            // mirrors even ones, so zero must never occur.
            planet.priority = 1 + i;

            onlineSubjects.Add(planet);
        }
    }

    //Update
    private void Update()
    {
        //ReturnTimeToDefault
        if (Time.timeScale != 1) { Time.timeScale = Mathf.MoveTowards(Time.timeScale, 1, 1 * Time.deltaTime); }
    }
}

/*
 * Linear searches over a subject list. Find matches the GameObject name rather than ID and returns
 * the first hit or null. The FindAllWith methods collect each match of ID, group or priority in
 * list order, and return null rather than an empty list when nothing matches, so callers must
 * check for null.
 */
using System.Collections.Generic;
using UnityEngine;

public static class SubjectUtility
{
    public static Subject Find(List<Subject> collection, string id)
    {
        foreach (var subject in collection)
        {
            // Unity appends "(Clone)" to instantiated objects' names, so the copies that
            // SolarSystem spawns only match an id that includes that suffix.
            if (subject.name == id) { return subject; }
        }

        return null;
    }
    public static List<Subject> FindAllWithID(List<Subject> collection, string ID)
    {
        List<Subject> list = new List<Subject>();

        foreach (var subject in collection)
        {
            if (subject.ID == ID) { list.Add(subject); }
        }

        if (list.Count != 0) { return list; }
        return null;
    }
    public static List<Subject> FindAllWithGroup(List<Subject> collection, string group)
    {
        List<Subject> list = new List<Subject>();

        foreach (var subject in collection)
        {
            if (subject.group == group) { list.Add(subject); }
        }

        if (list.Count != 0) { return list; }
        return null;
    }
    public static List<Subject> FindAllWithPriority(List<Subject> collection, int priority)
    {
        List<Subject> list = new List<Subject>();

        foreach (var subject in collection)
        {
            if (subject.priority == priority) { list.Add(subject); }
        }

        if (list.Count != 0) { return list; }
        return null;
    }
}

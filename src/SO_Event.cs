/*
 * Holds a Readme asset type with titled sections, and listener interfaces for events raised with
 * or without a parameter.
 */
using System;
using UnityEngine;

public class Readme : ScriptableObject
{
    public Texture2D icon;
    public string title;
    public Section[] sections;
    public bool loadedLayout;
    
    [Serializable]
    public class Section
    {
        public string heading, text, linkText, url;
    }
    
}
   
public interface IEventListener
{
    void OnEventRaised();
}

public interface IEventListenerParameter<Parameter>
{
    void OnEventRaised(Parameter parameter);
}

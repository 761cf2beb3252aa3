using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows one list and hides the other on Key. Toggle mode flips on each press; otherwise the
/// objects only follow the key while it is held.
/// </summary>
public class HideKey : MonoBehaviour
{
    public KeyCode                  Key = KeyCode.Tab;
    public List<GameObject>         ShowWhenPressed = new List<GameObject>();
    public List<GameObject>         HideWhenPressed = new List<GameObject>();
    
    public string                   Note;
    public bool                     ToggleMode;
    public bool                     ToggleState;

    private bool                    FixToggleStates = true;

    /// <summary>
    /// Only toggle mode needs an initial state here. Hold mode sets every object on each frame in
    /// Update.
    /// </summary>
    void Start()
    {
        if (ToggleMode)
        {
            // Set all entries in ShowWhenPressed to the ToggleState
            foreach (var item in ShowWhenPressed)
            {
                item.SetActive(ToggleState);
            }
            
            // Set all entries in HideWhenPressed to the opposite ToggleState
            foreach (var item in HideWhenPressed)
            {
                // The hide list is applied last, so an object in both lists ends up with this
                // state.
                item.SetActive(!ToggleState);
            }
        }
    }
    
    void Update()
    {
        if (ToggleMode)
        {
            // GetKeyDown fires once per press, so holding the key flips the state only once.
            if (Input.GetKeyDown(Key))
            {
                ToggleState = !ToggleState;
                
                // Set all entries in ShowWhenPressed to the ToggleState
                foreach (var item in ShowWhenPressed)
                {
                    item.SetActive(ToggleState);
                }
                
                // Set all entries in HideWhenPressed to the opposite ToggleState
                foreach (var item in HideWhenPressed)
                {
                    item.SetActive(!ToggleState);
                }
            }
        }


        else
        {
            // Hold mode calls SetActive every frame, overriding any other script that changes
            // these objects. A null entry in either list throws.
            bool KeyState = Input.GetKey(Key);
            // Set all entries in ShowWhenPressed to the same KeyState
            foreach (var item in ShowWhenPressed)
            {
                item.SetActive(KeyState);
            }
            
            // Set all entries in HideWhenPressed to the opposite KeyState
            foreach (var item in HideWhenPressed)
            {
                item.SetActive(!KeyState);
            }
        }  
    }
}

// Stand-in for Reporter (the in-game log viewer): it draws nothing here.
using UnityEngine;

public class Reporter : MonoBehaviour
{
    public void OnGUIDraw() { }
}

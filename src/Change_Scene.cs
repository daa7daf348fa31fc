/*
 * Loads the scene whose build index is passed in, replacing the current one.
 */
using UnityEngine;

public class Change_Scene : MonoBehaviour {

    public void ChangeToScene(int sceneToChangeTo)
    {
        Application.LoadLevel(sceneToChangeTo);
    }
}

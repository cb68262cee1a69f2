/*
 * Editor context-menu action that copies world position and rotation from each copiedGames object
 * onto the oldGames object at the same index.
 */
using UnityEngine;

public class CopyTransform : MonoBehaviour
{
    public GameObject[] oldGames;

    public GameObject[] copiedGames;

    [ContextMenu("Copy")]
    public void Copy()
    {
        for (int i = 0; i < oldGames.Length; i++)
        {
            oldGames[i].transform.position = copiedGames[i].transform.position;
            oldGames[i].transform.eulerAngles = copiedGames[i].transform.eulerAngles;
        }
    }
}

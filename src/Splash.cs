/*
 * Splash scene script: two seconds after Start it loads the Menu scene; Update does nothing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(OpenMenu());
    }

    void Update()
    {
    }

    IEnumerator OpenMenu()
    {
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene("Menu");
    }
}

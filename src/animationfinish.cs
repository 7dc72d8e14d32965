/*
 * Switches scenes: from the Menu scene it hides the banner and loads the game scene "s1". From any
 * other scene it shows the banner and returns to Menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class animationfinish : MonoBehaviour
{
    public void loadscene()
    {
        if (SceneManager.GetActiveScene().name == "Menu")
        {
            audiomanage.instance.hidebanner();
            SceneManager.LoadScene("s1");
        }
        else
        {
            audiomanage.instance.showbanner();
            SceneManager.LoadScene("Menu");
        }


    }
}

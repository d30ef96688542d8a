using UnityEngine;

public class HelpAnimationLVL1 : MonoBehaviour
{
    public GameObject HelpAnimation;
    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            HelpAnimation.gameObject.SetActive(false);
        }
    }
}

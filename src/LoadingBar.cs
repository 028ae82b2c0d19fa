/*
 * Sweeps a UI Image's fill up and down every frame, mirroring it while shrinking.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingBar : MonoBehaviour
{   
    public float speed;
    private Image bar;
    
    private int direction = 1;

    private void Awake()
    {
        bar = GetComponent<Image>();
    }

    private void Update()
    {
        Processing();
    }

    private void Processing()
    {
        // Image clamps fillAmount to 0..1, so overshooting lands exactly on 1 or 0 and the
        // direction flips.
        if (bar.fillAmount == 1)
        {
            direction = -1;
        }
        else if (bar.fillAmount == 0)
        {
            direction = 1;
        }
        
        // An x scale of -1 mirrors the bar while it empties.
        bar.transform.localScale = new Vector3(direction, 1, 1);
        bar.fillAmount += speed * direction * Time.deltaTime;
    }
}

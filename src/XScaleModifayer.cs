/*
 * Scales the object uniformly so its bounds width matches XMaxSize percent of the screen width.
 */
using UnityEngine;

public class XScaleModifayer : MonoBehaviour {

    public bool scaleDownOnly; 
    public bool calulateStartOnly;
    public float XMaxSize =10;

    void Awake() {
        Calculate();
    }


    void FixedUpdate() {
        if (!calulateStartOnly) {
            Calculate();
        }   
    }

    public void Calculate() {

        Rect rect = PreviewScreenUtil.getObjectBounds(gameObject);

        // On an 800 px screen with XMaxSize 10, the target M is 80; a bounds width of 40 is
        // doubled unless scaleDownOnly is set.
        float M = (Screen.width / 100f) * XMaxSize;

        if(rect.width < M && scaleDownOnly) return;

        float mod = M / rect.width;


        transform.localScale = transform.localScale * mod;

    }

}

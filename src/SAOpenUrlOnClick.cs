/*
 * Opens the configured url through the platform when the button is clicked.
 */
using UnityEngine;

public class SAOpenUrlOnClick : SAOnClickAction{
    public string  url ;

 
    protected override void OnClick() {
        Application.OpenURL(url);
    }

}

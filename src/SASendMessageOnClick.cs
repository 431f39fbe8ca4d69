/*
 * On click, sends MethodName to Reciver; a receiver without that method raises no error.
 */
using UnityEngine;

 public class SASendMessageOnClick : SAOnClickAction{
    public GameObject        Reciver;
    public string     MethodName;

    protected override void OnClick() {
        Reciver.SendMessage(MethodName, SendMessageOptions.DontRequireReceiver);
    }

}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TypeWritterEffect : MonoBehaviour
{
    public Text input;
    public Text Output;
    public string Text;
    public int i;
    private char[] Characters;

    // Start is called before the first frame update
    void Start()
    {
        Characters = input.text.ToCharArray();
    }

    // Update is called once per frame
    void Update()
    {
        // Starts a new coroutine every frame. Each one waits 10 real seconds, then appends at most
        // one character.
        StartCoroutine(TypeWritter());
    }

    IEnumerator TypeWritter() {
        yield return new WaitForSecondsRealtime(10f);
        if(i < input.text.Length) {
            Output.text = Output.text + Characters[i].ToString();
            i++;
        }
    }
}

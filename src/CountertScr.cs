/*
 * Drives a flip display of four Text slots. Each accepted Rotate call turns the rotation by 90
 * degrees, writes the string into the slot that becomes the front face, clears the others and
 * starts the Animator. Rotate then refuses new strings until EndRotate clears rotateNow, and each
 * refused call is counted in number.
 */
using UnityEngine;

using UnityEngine.UI;

public class CountertScr : MonoBehaviour
{
    public GameObject txt1;
    public GameObject txt2;
    public GameObject txt3;
    public GameObject txt4;

    /// <summary>
    /// Cycles through 90, 180, 270, 360 and back to 90. It is 0 only before the first turn.
    /// </summary>
    int rotation;
    public bool rotateNow;

    int number;
    /// <summary>
    /// The last string shown; passing it again returns true without animating.
    /// </summary>
    string lastCh;


    Animator anim;

    // Use this for initialization
    void Start()
    {
        number = 0;
        rotation = 0;
        rotateNow = false;

        anim = GetComponent<Animator>();

        txt1.GetComponent<Text>().text = number.ToString();
        // txt1 is cleared straight after being set, so all four slots start empty.
        txt1.GetComponent<Text>().text = string.Empty;
        txt2.GetComponent<Text>().text = string.Empty;
        txt3.GetComponent<Text>().text = string.Empty;
        txt4.GetComponent<Text>().text = string.Empty;
    }

    // Update is called once per frame
    void Update()
    {
    }



    /// <summary>
    /// Returns true when str is already shown or a new rotation has started, and false while a
    /// rotation is still running, so the caller can retry.
    /// </summary>
    public bool Rotate(string str)
    {

        if (lastCh != str)
        {
           
                if (!rotateNow)
                {
                    rotateNow = true;

                    // Example: from 360, adding 90 gives 450, which is above 360, so rotation
                    // becomes 90 and txt2 receives the string.
                    rotation += 90;
                    if (rotation > 360)
                    {
                        rotation = 90;
                    }


                    if (number > 8)
                    {
                        number = 0;
                    }

                    // In each case the new face gets str and the other slots are cleared, except
                    // the face being left, which stays visible during the turn.
                    switch (rotation)
                    {
                        case 90:
                            txt2.GetComponent<Text>().text = str;
                            txt3.GetComponent<Text>().text = string.Empty;
                            txt4.GetComponent<Text>().text = string.Empty;
                            break;

                        case 180:
                            txt1.GetComponent<Text>().text = string.Empty;
                            txt3.GetComponent<Text>().text = str;
                            txt4.GetComponent<Text>().text = string.Empty;
                            break;

                        case 270:
                            txt1.GetComponent<Text>().text = string.Empty;
                            txt2.GetComponent<Text>().text = string.Empty;
                            txt4.GetComponent<Text>().text = str;
                            break;

                        case 360:
                            txt1.GetComponent<Text>().text = str;
                            txt2.GetComponent<Text>().text = string.Empty;
                            txt3.GetComponent<Text>().text = string.Empty;
                            break;
                    }

                    anim.SetInteger("rotat", rotation);
                    anim.SetBool("rotatNow", rotateNow);

                    lastCh = str;

                    return true;
                }
                else
                {
                    number++;

                    return false;
                }
           
        }
        else
        {

            return true;
        }
    }

    /// <summary>
    /// Unlocks Rotate and resets the Animator's rotat value to 0. The rotation field keeps its
    /// value so the next turn continues the cycle.
    /// </summary>
    public void EndRotate()
    {
        rotateNow = false;
        anim.SetBool("rotatNow", rotateNow);
        anim.SetInteger("rotat", 0);
    }

    /// <summary>
    /// Writes only to txt1 and leaves rotation and lastCh unchanged.
    /// </summary>
    public void StadtartSet(string str)
    {




        txt1.GetComponent<Text>().text = str;
    }

    public void SetColor(Color c)
    {
        txt1.GetComponent<Text>().color = c;
        txt2.GetComponent<Text>().color = c;
        txt3.GetComponent<Text>().color = c;
        txt4.GetComponent<Text>().color = c;
    }

}

using UnityEngine;

public class RouletteContr : MonoBehaviour {

    /// <summary>
    /// The prize that SpinnerScr picked for this spin.
    /// </summary>
    public int win;
    public SpinnerScr spinner;

    /// <summary>
    /// Called by the spin clip's event when the wheel stops; clearing "spinning" lets the next spin start.
    /// </summary>
    public void EndSpin()
    {
        GetComponent<Animator>().SetBool("spinning", false);
        spinner.EndOfAnimation();
    }
}

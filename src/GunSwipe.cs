/*
 * Runs the gun-selection carousel. Each child is a gun named "<name>_<price>", and the whole row
 * slides until the chosen child reaches x 0. Start builds the price table, unlocks the first gun
 * and restores the saved index, and a coroutine that restarts itself does the sliding. Update
 * follows Fire.GunToLoad, which the centered dummy gun sets, and shows either Buy with the price
 * or Play, depending on ownership stored under a PlayerPrefs key equal to the gun name. The Next
 * and Prev buttons move the index and save it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;
public class GunSwipe : MonoBehaviour
{

    public GameObject PlayButton, BuyButton;
    private string prevGun;
    public string CurrentGun;

    public Hashtable gunPrices;
    public UIScript uiControl;
    public GameObject nextButton, PrevBUtton;

    public int currentGun;

    private float closest = 1000f;

    bool once;
    /// <summary>
    /// Index of the child to snap to; 1000 means none is selected.
    /// </summary>
    public int clpos = 1000;

    void Start()
    {
        gunPrices = new Hashtable();
        for (int i = 0; i < this.transform.childCount; i++)
        {
            string[] spliter = this.transform.GetChild(i).name.Split('_');
            // Each child name needs an int after '_', or int.Parse throws; a repeated name prefix
            // makes Add throw.
            gunPrices.Add(spliter[0], int.Parse(spliter[1]));

            if (i == 0)
            {
                PlayerPrefs.SetInt(spliter[0], 1);
            }

        }

        // The saved index, or 1000 when none was saved.
        clpos = PlayerPrefs.GetInt("SelectedGun", 1000);

        if (clpos != 1000)
        {
            currentGun = clpos;
            prevGun = this.transform.GetChild(clpos).name;
            CurrentGun = prevGun;
            closest = this.transform.GetChild(clpos).position.x;
        }

        if (currentGun == 0)
        {
            PrevBUtton.SetActive(false);
        }
        StartCoroutine(snapToCenter());
    }

    void Update()
    {
        CurrentGun = Fire.GunToLoad;

        if (prevGun != CurrentGun)
        {

            BuyButton.SetActive(!(PlayerPrefs.GetInt(CurrentGun, 0) == 1));


            PlayButton.SetActive(!BuyButton.activeInHierarchy);

            if (BuyButton.activeInHierarchy)
            {

                BuyButton.GetComponentInChildren<Text>().text = gunPrices[CurrentGun] + "";
            }

            prevGun = CurrentGun;
        }
    }

    IEnumerator snapToCenter()
    {
        yield return new WaitForSeconds(.01f);

        if (!TouchPad.dontMess)
        {
            if (clpos != 1000)
            {
                // Each step slides the row by a tenth of the target's starting x; e.g. a closest
                // of 2 moves it 0.2 per step until the target is within 0.3 of center.
                if (Mathf.Abs(transform.GetChild(clpos).position.x) > 0.3f)
                {
                    transform.position -= new Vector3(closest / 10, 0, 0);
                }

                else
                {
                    if (!once)
                    {
                        print("Set GUn");
                        PlayerPrefs.SetInt("SelectedGun", clpos);
                        once = true;


                    }
                }


            }
        }
        else
        {
            // While TouchPad.dontMess is set, the snap target is dropped, so nothing slides.
            once = false;
            clpos = 1000;
            closest = 1000;
        }


        StartCoroutine(snapToCenter());
    }


    public void BuyClick()
    {
        if (PlayerPrefs.GetInt("Coins", 0) >= (int)gunPrices[CurrentGun])
        {
            PlayerPrefs.SetInt(CurrentGun, 1);
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) - (int)gunPrices[CurrentGun]);
            // Clearing prevGun makes Update refresh the buttons on the next frame.
            this.prevGun = "";
            uiControl.UISUPDATE();
        }
    }


    public void NextGun()
    {

        // The index stays within 0 to childCount - 1, and each end's button is hidden at that
        // limit.
        if (currentGun < this.transform.childCount - 1)
        {
            currentGun++;

            clpos = currentGun;

            closest = this.transform.GetChild(clpos).position.x;
            PlayerPrefs.SetInt("SelectedGun", clpos);
            if (currentGun == this.transform.childCount - 1)
            {
                nextButton.SetActive(false);
            }
            if (currentGun > 0)
            {

                PrevBUtton.SetActive(true);
            }
        }
    }

    public void PrevGun()
    {

        if (currentGun > 0)
        {


            currentGun--;
            clpos = currentGun;

            closest = this.transform.GetChild(clpos).position.x;
            PlayerPrefs.SetInt("SelectedGun", clpos);
            if (currentGun < this.transform.childCount - 1)
            {
                nextButton.SetActive(true);
            }
            if (currentGun == 0)
            {
                PrevBUtton.SetActive(false);
            }
        }
    }
}

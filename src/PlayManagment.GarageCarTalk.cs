/*
 * Runs a timed garage cutscene as a coroutine, so it must be started with StartCoroutine. It
 * clears passers-by, parks the driven car under the house object, freezes the player, and plays
 * alternating animation triggers on the player and a dialog character while money props are
 * swapped. It then pays out the car's value scaled by its health and puts the player back at the
 * return point. Finally it swaps the driven car for its navigation twin and restores the UI, music
 * and the dialog character's pose. The static MainHero flags _IsSeatingInCar and _IsCarControll
 * block other interactions until near the end.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Vehicles.Car;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public partial class PlayManagment : MonoBehaviour
{



    //запускаем машину переседаем на сидение водителя
    public IEnumerator TalkingCar_1(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow,Transform[] cameraPoints, GameObject cameraTalk, DverGoInside doorScript, MainHero pS)
    {
        //отключаем все сигналки от других объектов
        _backActionCar.Stop();
        _backAction.Stop();
        _backTalk.Play();
        //блокируем другие сигналки
        MainHero._IsSeatingInCar = true;
        //отключаем скрипт колес
        pS._CarGangedForDrive.GetComponentInChildren<CarAudio>().enabled = false;
        //отключаем управление
        MainHero._IsCarControll = false;
        //удаляем прохожих
        for (int p = trafficPeopleCont.currentPeopleList.Count - 1; p >= 0; p--)
        {
            // Walking backwards means RemoveAt never shifts an index the loop has yet to visit;
            // each person is hidden and stamped with the removal time before leaving the list.
            trafficPeopleCont.currentPeopleList[p].gameObject.SetActive(false);
            trafficPeopleCont.currentPeopleList[p].timeLastRemove = Time.time;
            trafficPeopleCont.currentPeopleList.RemoveAt(p);
        }
        //одевыаем машину гонщика на дскую позицию
        pS._CarGangedForDrive.transform.position = doorScript.garageCarPosition.position;
        pS._CarGangedForDrive.transform.rotation = doorScript.garageCarPosition.rotation;
        if (pS._CarGangedForDrive.GetComponentInChildren<AutoMainShoufer>().NotVisibleWhileDrive != null)
        {
            pS._CarGangedForDrive.GetComponentInChildren<AutoMainShoufer>().NotVisibleWhileDrive.SetActive(true);
        }
        //парентим машину дома босса
        Transform parentForCar = pS._CarGangedForDrive.transform.parent;
        // The previous parent was saved just above and is put back before the car is deactivated,
        // so the car only follows the house while the scene runs.
        pS._CarGangedForDrive.transform.parent = house.transform;
        //убираем оружия
        pS.bat.SetActive(false);
        pS.pistol.SetActive(false);
        if(pS.machineGun!=null)
        {
            pS.rifle.SetActive(false);
            pS.machineGun.SetActive(false);
        }
        //отключаем анимацию удара битой
        pS.animControll.SetTrigger("Idle");
        //переносим модель босса - второй камеры
        Animator personTalk = personForDialog3.GetComponentInChildren<Animator>();
        // Position and rotation are kept so the character can be put back at the end of the
        // coroutine.
        Vector3 startPositionPersonTalk = personForDialog3.transform.position;
        Quaternion startRotationPersonTalk = personForDialog3.transform.rotation;
        personForDialog3.transform.position = doorScript.garageSecondPersonPosition.position;
        personForDialog3.transform.LookAt(pS.transform);
        yield return new WaitForSeconds(0.1f);
        //включаем дом
        house.SetActive(true);
        personForDialog3.SetActive(true);
        if (personTalk)
        {
            personTalk.SetTrigger("Idle");
        }
        //выключаем сообшения и теневку
        if (canvasShadow)
        {
            // Fades the shadow image to transparent over 1.5 seconds; the true argument makes the
            // fade ignore the time scale.
            canvasShadow.GetComponentInChildren<Image>().CrossFadeAlpha(0, 1.5f, true);
        }
        canvasMessage.SetActive(false);
        //переносим игрока в центр машины
        pS.transform.position = startPos;
        //отключаем физику на игроке
        pS.GetComponent<Rigidbody>().isKinematic = true;
        pS.currentRunEnergy = 0;
        //отключаем кнопки управления
        canvasGame.SetActive(false);
        pS.StopAllAudio();
        MainHero._WeaponState = 0;
        // Runs after the weapon state is reset to 0, so the tool switch sees the cleared state.
        pS.ChangeFightTool(false);

        yield return new WaitForSeconds(0.5f);

        // From here the triggers alternate between the player and the dialog character, and each
        // wait is the length given to the preceding gesture.
        pS.animControll.SetTrigger("Pointing");

        yield return new WaitForSeconds(2.5f);

        //сообщение из скрипта
        canvasMessage.GetComponentsInChildren<Text>()[0].text = "";
        yield return new WaitForSeconds(1f);
        if (personTalk)
        {
            personTalk.SetTrigger("Talk1");
        }

        yield return new WaitForSeconds(2.5f);

        pS.animControll.SetTrigger("TalkOne");

        yield return new WaitForSeconds(2.5f);

        //анимация получения денег - ключаем рюкзак
        if (personTalk)
        {
            personTalk.SetTrigger("PassMoney");
        }
        moneyLiam.SetActive(true);

        yield return new WaitForSeconds(0.75f);

        pS.animControll.SetTrigger("ShakeHand");

        yield return new WaitForSeconds(1.25f);

        //возвращаем


        if (personTalk)
        {
            personTalk.SetTrigger("PassMoneyBack");
        }
        moneyLiam.SetActive(false);
        moneyPlayer.SetActive(true);

        yield return new WaitForSeconds(1.5f);

        pS.animControll.speed = 1;

        //сбросить зелкья и лабораторию
        
        stashesQuantityForLastMission = 0;

        // Refreshes the drug display after the stash count was set to zero.
        pS.SetDrugTextAndIcon();

        pS.UpdateTextMoney(0, false);
        canvasMessage.SetActive(false);

        //убираем босса и делаем теневку
        if (canvasShadow)
        {
            // Fades the shadow back in over one second, matching the one-second wait that follows.
            canvasShadow.GetComponentInChildren<Image>().CrossFadeAlpha(1, 1f, true);
        }

        yield return new WaitForSeconds(1f);

        //возвращаем игрока на точку, убираем машину в парк
        //открываем тень снова
        //форматируем машину, включаем кнопки управления

        //плюбчик денег
       
        canvasArrest.SetActive(true);

        // The texts and images are taken by hierarchy order: text 0 is cleared and text 1 shows
        // the payout.
        Text[] txts = canvasArrest.GetComponentsInChildren<Text>();

        txts[0].text = "";
        Image[] imgList = canvasArrest.GetComponentsInChildren<Image>();
        imgList[0].enabled = false;

        AutoMove auto = pS._CarGangedNav.GetComponentInChildren<AutoMove>();
        // The payout comes from the navigation car's AutoMove; for example, CostMoney 500 and
        // currentCarHealth 80 give 500*80 = 40000, and 40000/100 = 400, shown as "+400".
        txts[1].text = "+" + ((auto.CostMoney*auto.currentCarHealth)/100).ToString();

        pS.UpdateTextMoney(auto.CostMoney * auto.currentCarHealth / 100, false);
        pS.moneyTake.Play();

        yield return new WaitForSeconds(1.25f);

        canvasArrest.SetActive(false);
        // Turns the first image back on, since it was hidden for the payout popup.
        imgList[0].enabled = true;

        //убираем зелья
        pS.SetDrugTextAndIcon();
        pS.SwitchCanvasControlCar(false);
        moneyPlayer.SetActive(false);

        cityLow.SetActive(true);
        player.transform.position = returnPoint.position;
        player.transform.rotation = returnPoint.rotation;
        pS.animControll.SetTrigger("Idle");
        // Restores physics, which was switched to kinematic while the player sat in the car.
        pS.GetComponent<Rigidbody>().isKinematic = false;


        //отключаем камеру рисовалку в машине
        GameObject radarImageCam = GameObject.Find("RadarCarCamera");
        // GameObject.Find only returns active objects, so nothing happens if the radar camera is
        // already off.
        if (radarImageCam)
        {
            radarImageCam.SetActive(false);
        }

        house.SetActive(false);
        //выводим машину в нав систему
        pS._CarGangedForDrive.transform.parent = parentForCar;
        // The driven car is swapped for the navigation car, which is cleared of its accident flag
        // and placed at the origin at height 0.21.
        pS._CarGangedForDrive.SetActive(false);
        pS._CarGangedNav.SetActive(true);
        pS._CarGangedNav.GetComponentInChildren<AutoMove>().isAccident = false;
        pS._CarGangedNav.transform.position = new Vector3(0, 0.21f, 0);
        pS._CarGangedNav.GetComponentInChildren<AutoMove>().SetNotReadyForGang();
        canvasGame.SetActive(true);
        if (canvasShadow)
        {
            // Deactivating and then reactivating the shadow runs its OnDisable and OnEnable, so
            // its components start over.
            canvasShadow.SetActive(false);
            canvasShadow.SetActive(true);
        }
            
        mainCamera.SetActive(true);
        mainCamera.GetComponent<OpenDver>().isVisible = true;
        yield return new WaitForSeconds(0.25f);
        pS.SwitchCanvasControlCar(false);

        _backTalk.Stop();
        pS.currentRunEnergy = 0;

        yield return new WaitForSeconds(0.25f);
        yield return new WaitForSeconds(0.85f);
        pS.animControll.SetTrigger("Idle");
        // Both static flags are released only after the final waits, so other interactions stay
        // blocked until the scene has fully ended.
        MainHero._IsSeatingInCar = false;
        MainHero._IsCarControll = false;

        if (pS.GarageArrow != null)
        {
            pS.GarageArrow.SetActive(false);
        }
        pS.iconDoor.SetActive(false);

        //включаем фоновую музыку и зв движка
        _backAction.Play();
        // Passing true also searches inactive children; the driven car was deactivated above, and
        // its audio component is re-enabled here.
        pS._CarGangedForDrive.GetComponentInChildren<CarAudio>(true).enabled = true;

        yield return new WaitForSeconds(0.5f);
        if (canvasShadow)
        {
            canvasShadow.SetActive(false);
        }
        // The character is hidden before being moved back, so the jump to its saved pose is not
        // seen.
        if (personForDialog3)
        {
            personForDialog3.SetActive(false);
            personForDialog3.transform.position = startPositionPersonTalk;
            personForDialog3.transform.rotation = startRotationPersonTalk;
        }

    }//end talking 1


    public void StartPrepereMethInLaboratory()
    {

    }

}

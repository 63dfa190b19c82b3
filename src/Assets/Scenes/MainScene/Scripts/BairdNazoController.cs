/*
 * A four-part sprite puzzle: the body, head, wing and foot parts each cycle through images 1 to 5
 * on click, and the OK button checks the current combination. Initialize must run first, since it
 * finds the renderers, loads each part's image from a numbered resource path and registers the
 * click handlers. Each click advances one number and calls BirdAnimation, which loads the new
 * image into that part's back renderer and fades the front renderer in before swapping its sprite.
 * CheakSolution either opens the box and plays the success dialogue, or resets every part to 1
 * with a miss sound. The answerCheck field is shared by CheakSolution and BirdAnimation so that
 * this reset skips TaskAllClear.
 */
using UnityEngine;
using UnityEngine.UI;

public class BairdNazoController : L3_MonoBehaviour {

    // Rendererコンポーネント
    SpriteRenderer body;
    SpriteRenderer head;
    SpriteRenderer wing;
    SpriteRenderer foot;

    /// <summary>
    /// Each back renderer is a child of its part and takes the new image before the front renderer
    /// does.
    /// </summary>
    SpriteRenderer bodyBack;
    SpriteRenderer headBack;
    SpriteRenderer wingBack;
    SpriteRenderer footBack;

    // 画像の番号を記録しとく
    int bodyNumber = 1;
    /// <summary>
    /// Each number is the suffix of the part's image, for example head_3; clicks keep it within 1
    /// to 5, and 1 is the state restored after a wrong answer.
    /// </summary>
    int headNumber = 1;
    int wingNumber = 1;
    int footNumber = 1;


    /// <summary>
    /// Set to true only by a wrong answer; the first fade that finishes sets it back to false.
    /// </summary>
    bool answerCheck = false;

  
    /// <summary>
    /// Must run before any click or CheakSolution, because it assigns the renderers those use.
    /// </summary>
    public void Initialize() {

        Debug.Log("BairdNazoControllerきた");

        // Once the box is open, only the solved images are put on the front renderers; the method
        // returns before the back renderers are fetched and before any handler is registered.
        if (FlagModel.GetFlag(FlagModel.Key.OpenBoxFlow)) {
            Debug.Log("BairdNazoControllerとめる");
            //大サイズに正解を表示
            bodyNumber = 2;
            headNumber = 4;
            wingNumber = 3;
            footNumber = 5;

            body = transform.Find("Bird/body").gameObject.GetComponent<SpriteRenderer>();
            body.sprite = Resources.Load<Sprite>("Scenes/MainScene/Layout/Game/Room/ChildRoom/Image/Bird/body_" + bodyNumber);

            
            // head
            head = transform.Find("Bird/head").gameObject.GetComponent<SpriteRenderer>();
            head.sprite = Resources.Load<Sprite>("Scenes/MainScene/Layout/Game/Room/ChildRoom/Image/Bird/head_" + headNumber);


            wing = transform.Find("Bird/wing").gameObject.GetComponent<SpriteRenderer>();
            wing.sprite = Resources.Load<Sprite>("Scenes/MainScene/Layout/Game/Room/ChildRoom/Image/Bird/wing_" + wingNumber);


            foot = transform.Find("Bird/foot").gameObject.GetComponent<SpriteRenderer>();
            foot.sprite = Resources.Load<Sprite>("Scenes/MainScene/Layout/Game/Room/ChildRoom/Image/Bird/foot_" + footNumber);
            return;
        }
        body = transform.Find("Bird/body").gameObject.GetComponent<SpriteRenderer>();
        body.sprite = Resources.Load<Sprite>("Scenes/MainScene/Layout/Game/Room/ChildRoom/Image/Bird/body_" + bodyNumber);


        // head
        head = transform.Find("Bird/head").gameObject.GetComponent<SpriteRenderer>();
        head.sprite = Resources.Load<Sprite>("Scenes/MainScene/Layout/Game/Room/ChildRoom/Image/Bird/head_" + headNumber);

        
        wing = transform.Find("Bird/wing").gameObject.GetComponent<SpriteRenderer>();
        wing.sprite = Resources.Load<Sprite>("Scenes/MainScene/Layout/Game/Room/ChildRoom/Image/Bird/wing_" + wingNumber);

       
        foot = transform.Find("Bird/foot").gameObject.GetComponent<SpriteRenderer>();
        foot.sprite = Resources.Load<Sprite>("Scenes/MainScene/Layout/Game/Room/ChildRoom/Image/Bird/foot_" + footNumber);


        //　BackのRendererコンポーネント取ってくる
        bodyBack = transform.Find("Bird/body/bodyBack").gameObject.GetComponent<SpriteRenderer>();
        bodyBack.sprite = Resources.Load<Sprite>("Scenes/MainScene/Layout/Game/Room/ChildRoom/Image/Bird/body_" + bodyNumber);

        headBack = transform.Find("Bird/head/headBack").gameObject.GetComponent<SpriteRenderer>();
        headBack.sprite = Resources.Load<Sprite>("Scenes/MainScene/Layout/Game/Room/ChildRoom/Image/Bird/head_" + headNumber);

        wingBack = transform.Find("Bird/wing/wingBack").gameObject.GetComponent<SpriteRenderer>();
        wingBack.sprite = Resources.Load<Sprite>("Scenes/MainScene/Layout/Game/Room/ChildRoom/Image/Bird/wing_" + wingNumber);

        footBack = transform.Find("Bird/foot/footBack").gameObject.GetComponent<SpriteRenderer>();
        footBack.sprite = Resources.Load<Sprite>("Scenes/MainScene/Layout/Game/Room/ChildRoom/Image/Bird/foot_" + footNumber);


        L3_ClickEvent.SetOnClickEvent(transform.Find("Bird/body/colider"), () => {
            // The flag is checked again on every click, so clicks are ignored once the box has
            // been opened in this session.
            if (FlagModel.GetFlag(FlagModel.Key.OpenBoxFlow)) {
                return;
            }
            Debug.Log("body");
            bodyNumber += 1;
            // Wraps after the fifth image: 5 + 1 = 6 becomes 1, so the cycle is 1, 2, 3, 4, 5, 1.
            if (bodyNumber == 6) {
                bodyNumber = 1;

            }

            BirdAnimation(body,bodyBack, bodyNumber); 
            }, true);


        L3_ClickEvent.SetOnClickEvent(transform.Find("Bird/head/colider"), () => {
            if (FlagModel.GetFlag(FlagModel.Key.OpenBoxFlow)) {
                return;
            }
            Debug.Log("head");
            headNumber += 1;
            if (headNumber == 6) {
                headNumber = 1;

            }

            BirdAnimation(head,headBack,headNumber); }, true);


        L3_ClickEvent.SetOnClickEvent(transform.Find("Bird/wing/colider"), () => {
            if (FlagModel.GetFlag(FlagModel.Key.OpenBoxFlow)) {
                return;
            }
            Debug.Log("wing");
            wingNumber += 1;
            if (wingNumber == 6) {
                wingNumber = 1;

            }

            BirdAnimation(wing, wingBack, wingNumber); }, true);


        L3_ClickEvent.SetOnClickEvent(transform.Find("Bird/foot/colider"), () => {
            if (FlagModel.GetFlag(FlagModel.Key.OpenBoxFlow)) {
                return;
            }
            Debug.Log("foot");
            footNumber += 1;
            if (footNumber == 6) {
                footNumber = 1;

            }

            BirdAnimation(foot, footBack, footNumber); }, true);

        // A second foot collider shares footNumber, so clicking either one advances the foot by
        // one image.
        L3_ClickEvent.SetOnClickEvent(transform.Find("Bird/foot/colider2"), () => {
            if (FlagModel.GetFlag(FlagModel.Key.OpenBoxFlow)) {
                return;
            }
            Debug.Log("foot");
            footNumber += 1;
            if (footNumber == 6) {
                footNumber = 1;

            }

            BirdAnimation(foot, footBack, footNumber);
        }, true);


        //OKボタン押したら判別入る
        L3_ClickEvent.SetOnClickEvent(transform.Find("Resize/OK"), () => {
            CheakSolution();
        }, true);

    }

    public void CheakSolution() {
        // The accepted combination is body 2, head 4, wing 3 and foot 5, the same images
        // Initialize shows once OpenBoxFlow is set.
        if (bodyNumber == 2 && headNumber == 4 && wingNumber == 3 && footNumber == 5) {
            Debug.Log("謎が解けました");
            // Hiding OK stops further checks, then boxValue is shown and the box is opened before
            // the success sound and dialogue.
            transform.Find("Resize/OK").transform.gameObject.SetActive(false);
            transform.Find("boxValue").transform.gameObject.SetActive(true);
            ChildRoomController.OpenBox();
            L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/success") as AudioClip, 0.4f);

            EscapeGameManager.StartEvent(new EventData[]{
                new EventData{data="TextView,やった、やったぁ！\n開いたよレオーネ！,マリー,hohoemi",clickWaitFlag=true},
                new EventData{data="TextView,ふふっ、良かったですね。\n頑張りましたね、良い子良い子。,レオーネ,warai",clickWaitFlag=true},
                new EventData{data="TextView,何か大げさだよう！手、どけて！\nべ、別にそんなに嬉しくないもん！,マリー,komari",clickWaitFlag=true},
             });
         
           
        } else {
            // Set before the four reset animations so that none of them calls TaskAllClear.
            answerCheck = true;
            bodyNumber = 1;
            headNumber = 1;
            wingNumber = 1;
            footNumber = 1;
            BirdAnimation(head, headBack, headNumber);
            BirdAnimation(body, bodyBack, bodyNumber);
            BirdAnimation(wing, wingBack, wingNumber);
            BirdAnimation(foot, footBack, footNumber);
            L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/hazure") as AudioClip, 0.4f);
            EscapeGameManager.StartEvent(new EventData[]{
                new EventData{data="TextView,んう……？開かないや。,マリー,komari",clickWaitFlag=true},
                new EventData{data="TextView,正解が別にあるようですね。,レオーネ,huuum",clickWaitFlag=true},
             });

        }
    }

    /// <summary>
    /// Builds the image path from the front renderer's GameObject name, so a part named wing with
    /// number 3 loads wing_3; the fade task is named per part as fade1 plus that name.
    /// </summary>
    public void BirdAnimation(SpriteRenderer button, SpriteRenderer back, int number) {
        
      
        back.sprite = Resources.Load<Sprite>("Scenes/MainScene/Layout/Game/Room/ChildRoom/Image/Bird/" + button.name+"_" + number);

        // TaskAllClear runs before the new fade is queued, except during the reset after a wrong
        // answer.
        if(answerCheck == false) {
            TaskAllClear();
        }

        //アニメーションの設定をする

        //フェードインアニメーションをSet
        //string name, float time, float randomX, float randomY , float from, float to, float delay, Func<float, float, float, float, float> easeFunc
        AddAnimationTask("fade1"+ button.name, 0.2f, 0f, 0f, 0f, 1, 0f, L3_Easing.Linear,
             () => { }, //開始時何か処理する場合ここに記述
             () => { }, //終了時何か処理する場合ここに記述
             (float r) => { //FromからToに値が変化する
                 // r runs from 0 to 1 linearly over 0.2 seconds and is used only as alpha, so the
                 // front part fades in over the back one.
                 button.color = new Color((255f), (255f), (255f), r);//色
             }, () => { //Toまで値が変化し終わった場合の処理
                // Only at the end does the front take the new image and full alpha.
                button.sprite = Resources.Load<Sprite>("Scenes/MainScene/Layout/Game/Room/ChildRoom/Image/Bird/" + button.name + "_" + number);
                button.color = new Color((255f), (255f), (255f),1);
                answerCheck = false;
            }
             
            );
        
        
    }
}

/*
 * Holds the game's text in English, Russian and Spanish. Dialogue lives in instance string arrays
 * named talkN with an Eng, Rus or Esp suffix. Start reads a mode number from a PlayManagment
 * component on the same GameObject and calls one of two fill methods, which replace whatever the
 * Inspector held for the conversations that mode uses. Short interface texts are public static
 * three-element arrays indexed 0 for English, 1 for Russian and 2 for Spanish; they are ready once
 * the class is loaded and need no instance and no Start call. Code that reads the dialogue arrays
 * must wait until this component's Start has run, and must use the same index in all three arrays
 * of one conversation.
 */
using UnityEngine;

/// <summary>
/// Derives from MonoBehaviour so that Unity calls Start on it. It has to share a GameObject with a
/// PlayManagment component, because Start looks that component up with GetComponent and uses the
/// result without checking it.
/// </summary>
public class Vocebulary : MonoBehaviour
{   
    // диалоги для игры 1. Поставки наркотиков.
    public string[] talk1Eng;
    public string[] talk1Rus;
    public string[] talk1Esp;
    /// <summary>
    /// talk1, talk2, talk4, talk5 and talk11 are filled by both modes, with different lengths and
    /// text. For example, talk2 has 6 lines in mode 1 but only 2 in mode 2. Code that reads these
    /// conversations must use the array's Length and not a count taken from the other mode.
    /// </summary>
    public string[] talk2Eng;
    public string[] talk2Rus;
    public string[] talk2Esp;
    public string[] talk3Eng;
    public string[] talk3Rus;
    public string[] talk3Esp;
    /// <summary>
    /// talk4 has four entries in mode 1 and two in mode 2. An index of 2 or 3 is valid only after
    /// FillForGame1 has run.
    /// </summary>
    public string[] talk4Eng;
    public string[] talk4Rus;
    public string[] talk4Esp;
    /// <summary>
    /// talk5 has four entries in mode 1 and three in mode 2. In mode 2 its entry 0 is also copied
    /// into talk11, talk19, talk30, talk33 and talk35.
    /// </summary>
    public string[] talk5Eng;
    public string[] talk5Rus;
    public string[] talk5Esp;
    /// <summary>
    /// talk6 is filled only by FillForGame1. When the mode is 2 this class never assigns it, so it
    /// keeps whatever the serialized field held.
    /// </summary>
    public string[] talk6Eng;
    public string[] talk6Rus;
    public string[] talk6Esp;
    public string[] talk7Eng;
    public string[] talk7Rus;
    public string[] talk7Esp;
    public string[] talk8Eng;
    public string[] talk8Rus;
    public string[] talk8Esp;
    public string[] talk9Eng;
    public string[] talk9Rus;
    public string[] talk9Esp;
    public string[] talk10Eng;
    public string[] talk10Rus;
    public string[] talk10Esp;
    /// <summary>
    /// talk11 has five entries in mode 1 but three in mode 2, where its entry 0 is copied from
    /// talk5. Code that indexes 3 or 4 works only in mode 1.
    /// </summary>
    public string[] talk11Eng;
    public string[] talk11Rus;
    public string[] talk11Esp;
    public string[] talk12Eng;
    public string[] talk12Rus;
    public string[] talk12Esp;
    public string[] talk13Eng;
    public string[] talk13Rus;
    public string[] talk13Esp;
    public string[] talk14Eng;
    public string[] talk14Rus;
    public string[] talk14Esp;
    public string[] talk15Eng;
    public string[] talk15Rus;
    public string[] talk15Esp;
    public string[] talk16Eng;
    public string[] talk16Rus;
    public string[] talk16Esp;
    // диалоги для игры 2. Раскладка по тайникам.
    public string[] talk19Eng;
    public string[] talk19Rus;
    public string[] talk19Esp;
    /// <summary>
    /// talk30 through talk35 are filled only by FillForGame2, so in mode 1 they keep their
    /// serialized contents.
    /// </summary>
    public string[] talk30Eng;
    public string[] talk30Rus;
    public string[] talk30Esp;
    public string[] talk31Eng;
    public string[] talk31Rus;
    public string[] talk31Esp;
    /// <summary>
    /// In mode 2, talk32 holds two lines, and its entry 0 ends with a space in every language.
    /// </summary>
    public string[] talk32Eng;
    public string[] talk32Rus;
    public string[] talk32Esp;
    public string[] talk33Eng;
    public string[] talk33Rus;
    public string[] talk33Esp;
    /// <summary>
    /// talk34 holds four lines in mode 2, and its entry 0 is its own text rather than a copy of
    /// talk5's.
    /// </summary>
    public string[] talk34Eng;
    public string[] talk34Rus;
    public string[] talk34Esp;
    public string[] talk35Eng;
    public string[] talk35Rus;
    public string[] talk35Esp;

    /// <summary>
    /// Unity calls Start once, before this component's first frame update, so the dialogue arrays
    /// are still unfilled during any script's Awake or OnEnable. Unity does not order Start calls
    /// between different components unless a script execution order is set. Another script's Start
    /// in the same frame can therefore still see the serialized values.
    /// </summary>
    void Start()
    {        
        // GetComponent returns null when the GameObject has no PlayManagment, and this line would
        // then throw before any array is filled. GameCode is read only here, so changing it later
        // does not refill the arrays.
        int GameCode = GetComponent<PlayManagment>().GameCode;        
        // A value of 1 fills the sixteen mode-1 conversations and a value of 2 fills the mode-2
        // set. Any other value, such as 0 or 3, passes neither test and fills nothing, leaving
        // every talk array as serialized.
        if(GameCode == 1)
        {
            FillForGame1();
        }else{
            if(GameCode == 2)
            {
                FillForGame2();
            }
        }
    }  
    void FillForGame1()
    {
        // Assigning new arrays replaces any arrays set in the Inspector instead of writing into
        // them, so a length chosen in the editor has no effect on conversations filled here.
        talk1Eng = new string[6];
        talk1Rus = new string[6];
        talk1Esp = new string[6];
        // The leading dash is stored in the string itself, so anything that draws this entry shows
        // the dash exactly as written.
        talk1Eng[0] = "-Hey, Tony, hundred years have not seen!";
        talk1Rus[0] = "-\u041f\u0440\u0438\u0432\u0435\u0442 \u0422\u043e\u043d\u0438, \u0441\u0442\u043e \u043b\u0435\u0442 \u043d\u0435 \u0432\u0438\u0434\u0435\u043b\u0438\u0441\u044c!";
        talk1Esp[0] = "-Hola, Tony, cien años no han visto!";
        talk1Eng[1] = "-Hey, Carl, my friend, how are you, welcome back!";
        talk1Rus[1] = "-\u041F\u0440\u0438\u0432\u0435\u0442, \u041a\u0430\u0440\u043b, \u0434\u0440\u0443\u0436\u0438\u0449\u0435, \u043a\u0430\u043a \u0442\u044b, \u0441 \u0432\u043e\u0437\u0432\u0440\u0430\u0449\u0435\u043d\u0438\u0435\u043c!";
        talk1Esp[1] = "-Hey, Carl, amigo, ¿cómo está usted, bienvenido de nuevo!";
        talk1Eng[2] = "-Tony, I need your help. Where can I get a lot of money?";
        talk1Rus[2] = "-\u0422\u043e\u043d\u0438, \u043c\u043d\u0435 \u043d\u0443\u0436\u043d\u0430 \u0442\u0432\u043e\u044f \u043f\u043e\u043c\u043e\u0449\u044c. \u0413\u0434\u0435 \u043c\u043e\u0436\u043d\u043e \u0431\u044b\u0441\u0442\u0440\u043e \u0434\u043e\u0441\u0442\u0430\u0442\u044c \u043c\u043d\u043e\u0433\u043e \u0434\u0435\u043d\u0435\u0433?";
        talk1Esp[2] = "-Tony, Necesito su ayuda. ¿Dónde puedo obtener una gran cantidad de dinero rápido?";
        // The sums in these lines, 50k owed and 10k kept, are plain text in each language. No
        // field in this class holds or computes them, so changing an amount means editing all
        // three literals.
        talk1Eng[3] = "-I help you, old friend. One dealer owes me money, you need get $50k from him";
        talk1Rus[3] = "-\u041f\u043e\u043c\u043e\u0436\u0435\u043c \u0442\u0435\u0431\u0435 \u043f\u043e \u0441\u0442\u0430\u0440\u043e\u0439 \u0434\u0440\u0443\u0436\u0431\u0435. \u041c\u043d\u0435 \u0437\u0430\u0434\u043e\u043b\u0436\u0430\u043b \u043e\u0434\u0438\u043d \u0434\u0438\u043b\u0435\u0440, \u0442\u0435\u0431\u0435 \u043d\u0443\u0436\u043d\u043e \u0437\u043e\u0431\u0440\u0430\u0442\u044c 50 \u0442\u043e\u043d \u0431\u0430\u043a\u0441\u043e\u0432.";
        talk1Esp[3] = "-Te Ayuda, viejo amigo. Un comerciante me debe dinero, necesita obtener  $50k de él.";
        // Index 4 has no leading dash while the entries around it do. This difference is part of
        // the stored text and is kept at the same index in all three languages.
        talk1Eng[4] = "Of these, $10k - yours. Here is the address.";
        talk1Rus[4] = "\u0418\u0437 \u043d\u0438\u0445 $10 \u0442\u043e\u043d\u043d - \u0442\u0432\u043e\u0438. \u0412\u043e\u0442 \u0430\u0434\u0440\u0435\u0441\u043e\u043a.";
        talk1Esp[4] = "De estos, $10k - la suya. Aquí está la dirección.";
        talk1Eng[5] = "-Thank you Tony, I will not fail!";
        talk1Rus[5] = "-\u0421\u043f\u0430\u0441\u0438\u0431\u043e \u0422\u043e\u043d\u0438, \u044f \u043d\u0435 \u043f\u043e\u0434\u0432\u0435\u0434\u0443!";
        talk1Esp[5] = "-que -gracias a Tony, no voy a fallar!";
        // Six lines, indices 0 to 5. This is the same length as talk1, so code that walks talk1
        // with a fixed bound of 6 would also fit here.
        talk2Eng = new string[6];
        talk2Rus = new string[6];
        talk2Esp = new string[6];
        talk2Eng[0] = "-Hi Tony, I've gotten the 50k, take it!";
        talk2Rus[0] = "-\u041F\u0440\u0438\u0432\u0435\u0442 \u0422\u043E\u043D\u0438, \u044F \u0437\u0430\u0431\u0440\u0430\u043B 50 \u0448\u0442\u0443\u043A, \u0432\u043E\u0442 \u043E\u043D\u0438, \u0434\u0435\u0440\u0436\u0438!";
        talk2Esp[0] = "-Hola, Tony, he conseguido los 50k, tomar!";
        talk2Eng[1] = "-Good Job, Carl, ten is yours, you earned!";
        talk2Rus[1] = "-\u0425\u043e\u0440\u043e\u0448\u0430\u044f \u0440\u0430\u0431\u043e\u0442\u0430 \u041a\u0430\u0440\u043b, \u0434\u0435\u0441\u044f\u0442\u043a\u0430 \u0442\u0432\u043e\u044f, \u0442\u044b \u0437\u0430\u0440\u0430\u0431\u043e\u0442\u0430\u043b!";
        talk2Esp[1] = "-buena De empleo, Carl, diez es el suyo, que ganó!";
        talk2Eng[2] = "-It was easy, Tony!";
        talk2Rus[2] = "-\u042d\u0442\u043e \u0431\u044b\u043b\u043e \u043b\u0435\u0433\u043a\u043e, \u0422\u043e\u043d\u0438!";
        talk2Esp[2] = "-Era fácil, de Tony!";
        talk2Eng[3] = "-It seems that I can trust you more serious deal";
        talk2Rus[3] = "-\u041F\u043E\u0445\u043E\u0436\u0435, \u0442\u0435\u0431\u0435 \u043C\u043E\u0436\u043D\u043E \u043F\u043E\u0440\u0443\u0447\u0438\u0442\u044C \u0434\u0435\u043B\u043E \u043F\u043E\u0441\u0435\u0440\u044C\u0435\u0437\u043D\u0435\u0435.";
        talk2Esp[3] = "-Parece que puedo confiar en ti mucho más grave";
        talk2Eng[4] = "-Hold the case, Carl. It must be delivered to this address.";
        // This Russian line uses literal characters, unlike the escaped lines around it. The
        // source file has to be saved in an encoding the compiler reads as Unicode, or these
        // literals would come out garbled while the escaped ones stay intact.
        talk2Rus[4] = "-Держи кейс, Карл. Его нужно доставить по этому адресу.";
        talk2Esp[4] = "-Mantenga el maletín, Carl. Debe ser entregado a esta dirección.";
        talk2Eng[5] = "-It will be done, Tony!";
        talk2Rus[5] = "-\u0411\u0443\u0434\u0435\u0442 \u0441\u0434\u0435\u043b\u0430\u043d\u043e, \u0422\u043e\u043d\u0438!";
        talk2Esp[5] = "-Así se hará, de Tony!";
        // Four lines, indices 0 to 3; reading index 4 or above throws IndexOutOfRangeException.
        talk3Eng = new string[4];
        talk3Rus = new string[4];
        talk3Esp = new string[4];
        talk3Eng[0] = "-Hi! I'm from Tony, have a conversation!";
        talk3Rus[0] = "-\u041F\u0440\u0438\u0432\u0435\u0442! \u042F \u043E\u0442 \u0422\u043E\u043D\u0438, \u0435\u0441\u0442\u044C \u0440\u0430\u0437\u0433\u043E\u0432\u043E\u0440!";
        talk3Esp[0] = "-Estoy vino de Tony, tener una conversación!";
        talk3Eng[1] = "-Here Drugs! What pass to Tony?";
        talk3Rus[1] = "-\u0417\u0434\u0435\u0441\u044C \u0442\u043E\u0432\u0430\u0440! \u0427\u0442\u043E \u043D\u0438\u0431\u0443\u0434\u044C \u043F\u0435\u0440\u0435\u0434\u0430\u0442\u044C \u0434\u043B\u044F \u0422\u043E\u043D\u0438?";
        talk3Esp[1] = "-Las drogas -aquí! Lo que pase a Tony?";
        talk3Eng[2] = "-Take this briefcase with money";
        talk3Rus[2] = "-\u041F\u0435\u0440\u0435\u0434\u0430\u0439 \u0432\u043E\u0442 \u044D\u0442\u043E\u0442 \u043F\u043E\u0440\u0442\u0444\u0435\u043B\u044C \u0441 \u0434\u0435\u043D\u044C\u0433\u0430\u043C\u0438";
        talk3Esp[2] = "-Tome este maletín con el dinero";
        talk3Eng[3] = "-Ok I'll pass it on";
        talk3Rus[3] = "-\u0425\u043E\u0440\u043E\u0448\u043E, \u044F \u043F\u0435\u0440\u0435\u0434\u0430\u043C";
        talk3Esp[3] = "-Bueno, voy a dar";
        // Four lines. Index 3 repeats talk2's index 5 word for word in all three languages, but
        // the two are separate literals.
        talk4Eng = new string[4];
        talk4Rus = new string[4];
        talk4Esp = new string[4];
        talk4Eng[0] = "-All right, Tony! Here's the money!";
        talk4Rus[0] = "-\u0412\u0441\u0435 \u0445\u043e\u0440\u043e\u0448\u043e, \u0422\u043e\u043d\u0438! \u0412\u043e\u0442 \u0434\u0435\u043d\u044c\u0433\u0438 \u0437\u0430 \u0442\u043e\u0432\u0430\u0440!";
        talk4Esp[0] = "-Muy bien, de Tony! Aquí está el dinero!";
        talk4Eng[1] = "-Well done, Carl. Earned $5k. One more business for you.";
        talk4Rus[1] = "-\u041C\u043E\u043B\u043E\u0434\u0435\u0446, \u041A\u0430\u0440\u043B. \u0417\u0430\u0440\u0430\u0431\u043E\u0442\u0430\u043B 5 \u0442\u044B\u0441\u044F\u0447! \u0415\u0441\u0442\u044C \u0435\u0449\u0435 \u0434\u0435\u043B\u044C\u0446\u0435.";
        talk4Esp[1] = "-Bien hecho, Carl. Ganado $ 5k. Un negocio más para usted.";
        // Index 2 has no leading dash, like talk1's index 4. The lines with a dash and the lines
        // without one are kept at matching indices in every language.
        talk4Eng[2] = "Necessary punish one guy with bat. He not lets us working. Here address.";
        talk4Rus[2] = "Нужно наказать одного парня с битой. Он мешает нам работать. Вот адрес";
        talk4Esp[2] = "Es necesario castigar a un hombre con el bate. Aquí abordar.";
        talk4Eng[3] = "-It will be done, Tony!";
        talk4Rus[3] = "-\u0411\u0443\u0434\u0435\u0442 \u0441\u0434\u0435\u043b\u0430\u043d\u043e, \u0422\u043e\u043d\u0438!";
        talk4Esp[3] = "-Así se hará, de Tony!";
        // Four lines, indices 0 to 3. In mode 2 this array is rebuilt with three entries instead.
        talk5Eng = new string[4];
        talk5Rus = new string[4];
        talk5Esp = new string[4];
        talk5Eng[0] = "-All done, Tony! What's next thing?";
        talk5Rus[0] = "-\u0414\u0435\u043b\u043e, \u0441\u0434\u0435\u043b\u0430\u043d\u043e \u0422\u043e\u043d\u0438! \u041a\u0430\u043a\u043e\u0435 \u0441\u043b\u0435\u0434\u0443\u044e\u0449\u0435\u0435 \u0437\u0430\u0434\u0430\u043d\u0438\u0435!";
        talk5Esp[0] = "-Todo hecho, de Tony! ¿Cuál es la próxima cosa?";
        talk5Eng[1] = "-Well done, Carl, earned another $ 5 thousand!";
        talk5Rus[1] = "-\u041C\u043E\u043B\u043E\u0434\u0435\u0446, \u041A\u0430\u0440\u043B, \u0417\u0430\u0440\u0430\u0431\u043E\u0442\u0430\u043B \u0435\u0449\u0435 $5 \u0448\u0442\u0443\u043A!";
        talk5Esp[1] = "-Bien hecho, Carl, ganado otros $ 5 mil!";
        // Indices 2 and 3 mix literal and escaped forms across languages only in the Russian
        // array; the English and Spanish arrays are plain text throughout.
        talk5Eng[2] = "Need drive one car from storehouse to here. Here address.";
        talk5Rus[2] = "Нужно пригнать сюда тачку. Она стоит возле склада. Вот адрес.";
        talk5Esp[2] = "Necesita para conducir un coche desde el almacén hasta aquí. Aquí la dirección";
        talk5Eng[3] = "-I love to drive good cars.";
        talk5Rus[3] = "-Люблю погонять на хороших машинах.";
        talk5Esp[3] = "-Me encanta conducir coches buenos.";
        // Six lines. Index 5 holds the same text as talk13's index 5 in all three languages, but
        // each is its own literal, so editing one does not change the other.
        talk6Eng = new string[6];
        talk6Rus = new string[6];
        talk6Esp = new string[6];
        talk6Eng[0] = "-Car in your yard, Tony! I'm ready for serious business!";
        talk6Rus[0] = "-\u0422\u0430\u0447\u043a\u0430 \u0432\u043e \u0434\u0432\u043e\u0440\u0435, \u0422\u043e\u043d\u0438! \u042f \u0433\u043e\u0442\u043e\u0432 \u0434\u043b\u044f \u0431\u043e\u043b\u0435\u0435 \u0441\u0435\u0440\u044c\u0435\u0437\u043d\u043e\u0433\u043e \u0434\u0435\u043b\u0430!";
        talk6Esp[0] = "-Coche en el patio, de Tony! Estoy listo para un negocio serio!";
        talk6Eng[1] = "-Well, Carl! You need to drive to the cafe and to punish one rogue.";
        talk6Rus[1] = "-Хорошо, Карл! Нужно сгонять к одному кафе и наказать беспредельщика.";
        talk6Esp[1] = "-Bueno, Carl! Es necesario para conducir a la cafetería y castigar a un granuja";
        talk6Eng[2] = "Here is the address. Be careful, he has a pistol.";
        talk6Rus[2] = "\u0412\u043e\u0442 \u0430\u0434\u0440\u0435\u0441. \u041d\u0443 \u0431\u0443\u0434\u044c \u043e\u0441\u0442\u043e\u0440\u043e\u0436\u0435\u043d, \u043e\u043d \u0441\u043e \u0441\u0442\u0432\u043e\u043b\u043e\u043c.";
        talk6Esp[2] = "Aquí está la dirección. Ten cuidado, este tipo tiene la pistola.";
        talk6Eng[3] = "Take the baseball bat, Carl.";
        talk6Rus[3] = "\u0412\u043e\u0437\u044c\u043c\u0438 \u0431\u0438\u0442\u0443 \u0441 \u0441\u043e\u0431\u043e\u0439, \u041a\u0430\u0440\u043b.";
        talk6Esp[3] = "Tome un bate de béisbol, Carl.";
        talk6Eng[4] = "-I go punish the rogue! So far, Tony.";
        talk6Rus[4] = "-\u041f\u043e\u0439\u0434\u0443 \u043c\u043e\u0447\u0438\u0442\u044c \u0443\u0440\u043e\u0434\u0430! \u041f\u043e\u043a\u0430, \u0422\u043e\u043d\u0438.";
        talk6Esp[4] = "-Voy a ir y castigar el malo! Adiós, Tony.";
        talk6Eng[5] = "-I screwed up, Tony! But ready to fix it! What can be done?";
        talk6Rus[5] = "-\u042f \u043b\u0430\u0436\u0430\u043d\u0443\u043b, \u0422\u043e\u043d\u0438! \u041d\u043e \u0433\u043e\u0442\u043e\u0432 \u0432\u0441\u0435 \u0438\u0441\u043f\u0440\u0430\u0432\u0438\u0442\u044c! \u0427\u0442\u043e \u043c\u043e\u0436\u043d\u043e \u0441\u0434\u0435\u043b\u0430\u0442\u044c?";
        talk6Esp[5] = "-Cometí un error, de Tony! ¿Qué se puede hacer?";
        // Five lines, indices 0 to 4. Indices 2 and 3 have no leading dash.
        talk7Eng = new string[5];
        talk7Rus = new string[5];
        talk7Esp = new string[5];
        talk7Eng[0] = "-I did everything, Tony! Ready for the next one.";
        talk7Rus[0] = "-\u042f \u0440\u0430\u0437\u043e\u0431\u0440\u0430\u043b\u0441\u044f, \u0422\u043e\u043d\u0438! \u0413\u043e\u0442\u043e\u0432 \u043a \u0441\u043b\u0435\u0434\u0443\u044e\u0449\u0435\u043c\u0443 \u043f\u043e\u0440\u0443\u0447\u0435\u043d\u0438\u044e.";
        talk7Esp[0] = "-Hice todo, de Tony! Listo para la siguiente.";
        talk7Eng[1] = "-For his work get $ 10 thousand. There is a serious matter.";
        talk7Rus[1] = "-\u0417\u0430 \u0440\u0430\u0431\u043e\u0442\u0443 \u043f\u043e\u043b\u0443\u0447\u0438 $10 \u0448\u0442\u0443\u043a. \u0415\u0441\u0442\u044c \u0441\u0435\u0440\u044c\u0435\u0437\u043d\u043e\u0435 \u0434\u0435\u043b\u043e.";
        talk7Esp[1] = "-Por su trabajo recibe $ 10 mil. Tenemos que hacer una cosa seria.";
        talk7Eng[2] = "Our market ganged competitors. You go on meeting with them and resolve all problems.";
        talk7Rus[2] = "На наш рынок наехали конкуренты. Надо сгонять на стрелку и разобраться.";
        talk7Esp[2] = "Nuestro mercado ganged competidores. Debe ir a reunirse con ellos y resolver todos los problemas.";
        talk7Eng[3] = "Be ready for a shootout. You will need pistol. Can you do it?";
        talk7Rus[3] = "\u0411\u0443\u0434\u044c \u0433\u043e\u0442\u043e\u0432 \u043a \u043f\u0435\u0440\u0435\u0441\u0442\u0440\u0435\u043b\u043a\u0435. \u0422\u0435\u0431\u0435 \u043f\u043e\u043d\u0430\u0434\u043e\u0431\u0438\u0442\u0441\u044f \u0441\u0442\u0432\u043e\u043b. \u0421\u043c\u043e\u0436\u0435\u0448\u044c \u0441\u043f\u0440\u0430\u0432\u0438\u0442\u0441\u044f?";
        talk7Esp[3] = "Esté listo para un tiroteo. Necesitará una pistola. ¿Puede hacerlo?";
        talk7Eng[4] = "-No shootings, life would be boring. Everything will be OK!";
        talk7Rus[4] = "-\u0411\u0435\u0437 \u0441\u0442\u0440\u0435\u043b\u043e\u043a \u0436\u0438\u0437\u043d\u044c \u0431\u044b\u043b\u0430 \u0431\u044b \u0441\u043a\u0443\u0447\u043d\u043e\u0439. \u0412\u0441\u0435 \u0431\u0443\u0434\u0435\u0442 \u041e\u041a!";
        talk7Esp[4] = "-Si no hay disparos, la vida sería aburrida. ¡Todo estará bien!";
        // Five lines, indices 0 to 4.
        talk8Eng = new string[5];
        talk8Rus = new string[5];
        talk8Esp = new string[5];
        talk8Eng[0] = "-I killed all at the meeting, Tony!";
        talk8Rus[0] = "-\u042f \u0437\u0430\u043c\u043e\u0447\u0438\u043b \u0432\u0441\u0435\u0445 \u043d\u0430 \u0441\u0442\u0440\u0435\u043b\u043a\u0435, \u0422\u043e\u043d\u0438!";
        talk8Esp[0] = "-Maté a todos en la reunión, de Tony!";
        talk8Eng[1] = "-I already know, Karl! For your work get $15k.";
        talk8Rus[1] = "-\u041c\u043d\u0435 \u0443\u0436\u0435 \u0434\u043e\u043b\u043e\u0436\u0438\u043b\u0438, \u041a\u0430\u0440\u043b! \u0417\u0430 \u0440\u0430\u0431\u043e\u0442\u0443 \u0442\u0435\u0431\u0435 $15 \u0448\u0442\u0443\u043a.";
        talk8Esp[1] = "-Ya sé, Carl! Para los trabajos de obtener $ 15k.";
        // Index 2 matches talk11's index 2 word for word in English, Russian and Spanish. The two
        // are separate literals, so an edit has to be made in both places to keep them equal.
        talk8Eng[2] = "-What now, Tony? Where can I get more money?";
        talk8Rus[2] = "-\u0427\u0442\u043e \u0442\u0435\u043f\u0435\u0440\u044c, \u0422\u043e\u043d\u0438? \u0413\u0434\u0435 \u043c\u043e\u0436\u043d\u043e \u0441\u0440\u0443\u0431\u0438\u0442\u044c \u0435\u0449\u0435 \u0434\u0435\u043d\u0435\u0433?";
        talk8Esp[2] = "-Lo que ahora, Tony? ¿Dónde puedo conseguir más dinero?";
        talk8Eng[3] = "-Here is the address. This office, today have a lot of cash, and no one is armed.";
        talk8Rus[3] = "-\u0412\u043e\u0442 \u0430\u0434\u0440\u0435\u0441. \u042d\u0442\u043e \u043e\u0444\u0438\u0441, \u0442\u0430\u043c \u0441\u0435\u0433\u043e\u0434\u043d\u044f \u043c\u043d\u043e\u0433\u043e \u043d\u0430\u043b\u0438\u0447\u043a\u0438, \u0438 \u043d\u0438\u043a\u0442\u043e \u043d\u0435 \u0432\u043e\u043e\u0440\u0443\u0436\u0435\u043d.";
        talk8Esp[3] = "-Aquí está la dirección. Esta oficina, hoy en día tienen una gran cantidad de dinero en efectivo, y nadie está armado.";
        talk8Eng[4] = "-I understand Tony, I will try without shooting";
        talk8Rus[4] = "-\u042f \u043f\u043e\u043d\u044f\u043b, \u0422\u043e\u043d\u0438, \u043f\u043e\u0441\u0442\u043e\u0440\u0430\u044e\u0441\u044c \u0431\u0435\u0437 \u0441\u0442\u0440\u0435\u043b\u044c\u0431\u044b!";
        talk8Esp[4] = "-Entiendo, Tony, voy a tratar sin disparar";
        // Three lines. Index 1 carries a sum of 25 thousand as plain text in each language.
        talk9Eng = new string[3];
        talk9Rus = new string[3];
        talk9Esp = new string[3];
        talk9Eng[0] = "-I took the money, Tony. It was easy!";
        talk9Rus[0] = "-\u042f \u0437\u0430\u0431\u0440\u0430\u043b  \u0434\u0435\u043d\u044c\u0433\u0438, \u0422\u043e\u043d\u0438. \u042d\u0442\u043e \u0431\u044b\u043b\u043e \u043b\u0435\u0433\u043a\u043e!";
        talk9Esp[0] = "-Tomé el dinero, Tony. ¡Fue fácil!";
        talk9Eng[1] = "-Carl, you've earned $ 25 thousand! You need to carry drugs to dealer. Here is the address.";
        talk9Rus[1] = "-\u041a\u0430\u0440\u043b, \u0442\u044b \u0437\u0430\u0440\u0430\u0431\u043e\u0442\u0430\u043b $25 \u0442\u044b\u0441\u044f\u0447! \u041d\u0443\u0436\u043d\u043e \u043e\u0442\u043d\u0435\u0441\u0442\u0438 \u0442\u043e\u0432\u0430\u0440 \u0434\u0438\u043b\u0435\u0440\u0443. \u0412\u043e\u0442 \u0430\u0434\u0440\u0435\u0441.";
        talk9Esp[1] = "-Carl, te has ganado $ 25 de mil! Es necesario para transportar medicamentos a distribuidor. Aquí está la dirección.";
        talk9Eng[2] = "-I will do it!";
        talk9Rus[2] = "-\u041e\u0442\u043d\u0435\u0441\u0443!";
        talk9Esp[2] = "-¡Lo haré!";
        // Two lines, indices 0 and 1, the shortest conversation in mode 1.
        talk10Eng = new string[2];
        talk10Rus = new string[2];
        talk10Esp = new string[2];
        talk10Eng[0] = "-Hello! I'm from Tony, brought the drugs!";
        talk10Rus[0] = "-\u041f\u0440\u0438\u0432\u0435\u0442! \u042f \u043e\u0442 \u0422\u043e\u043d\u0438, \u043f\u0440\u0438\u043d\u0435\u0441 \u0442\u043e\u0432\u0430\u0440!";
        talk10Esp[0] = "-¡Hola! Estoy de Tony, traído las drogas!";
        talk10Eng[1] = "-Good luck! I went!";
        talk10Rus[1] = "-\u0423\u0434\u0430\u0447\u0438! \u042f \u043f\u043e\u0448\u0435\u043b!";
        talk10Esp[1] = "-¡Buena suerte! ¡Yo fuí!";
        // Five lines in this mode. FillForGame2 builds talk11 with only three, so indices 3 and 4
        // exist only when GameCode is 1.
        talk11Eng = new string[5];
        talk11Rus = new string[5];
        talk11Esp = new string[5];
        talk11Eng[0] = "-Drugs delivered! Now what?";
        talk11Rus[0] = "-\u0422\u043e\u0432\u0430\u0440 \u0434\u043e\u0441\u0442\u0430\u0432\u0438\u043b! \u0427\u0442\u043e \u0442\u0435\u043f\u0435\u0440\u044c?";
        talk11Esp[0] = "-Los fármacos entregados! ¿Ahora que?";
        talk11Eng[1] = "-OK, Karl! For your work get $2k.";
        talk11Rus[1] = "-OK, \u041a\u0430\u0440\u043b! \u0417\u0430 \u0440\u0430\u0431\u043e\u0442\u0443 \u0442\u0435\u0431\u0435 $2 \u0442\u044b\u0441\u044f\u0447\u0438.";
        talk11Esp[1] = "-OK, Carl! Para los trabajos de obtener $ 2k.";
        talk11Eng[2] = "-What now, Tony? Where can I get more money?";
        talk11Rus[2] = "-\u0427\u0442\u043e \u0442\u0435\u043f\u0435\u0440\u044c, \u0422\u043e\u043d\u0438? \u0413\u0434\u0435 \u043c\u043e\u0436\u043d\u043e \u0441\u0440\u0443\u0431\u0438\u0442\u044c \u0435\u0449\u0435 \u0434\u0435\u043d\u0435\u0433?";
        talk11Esp[2] = "-Lo que ahora, Tony? ¿Dónde puedo conseguir más dinero?";
        talk11Eng[3] = "-Here is the address. This is another office, you have to rob it.";
        talk11Rus[3] = "-\u0412\u043e\u0442 \u0430\u0434\u0440\u0435\u0441. \u042d\u0442\u043e \u0435\u0449\u0435 \u043e\u0434\u0438\u043d \u043e\u0444\u0438\u0441, \u043d\u0430\u0434\u043e \u0435\u0433\u043e \u043e\u0433\u0440\u0430\u0431\u0438\u0442\u044c.";
        talk11Esp[3] = "-Aquí está la dirección. Esta es otra oficina, tienes que robar.";
        talk11Eng[4] = "-OK Tony, I will try without shooting";
        talk11Rus[4] = "-OK, \u0422\u043e\u043d\u0438, \u043f\u043e\u0441\u0442\u043e\u0440\u0430\u044e\u0441\u044c \u0431\u0435\u0437 \u0441\u0442\u0440\u0435\u043b\u044c\u0431\u044b!";
        talk11Esp[4] = "-OK, Tony, voy a tratar sin disparar";
        // Four lines, indices 0 to 3.
        talk12Eng = new string[4];
        talk12Rus = new string[4];
        talk12Esp = new string[4];
        talk12Eng[0] = "-All done, Tony! There was $ 200 thousand in cash!";
        talk12Rus[0] = "-\u0414\u0435\u043b\u043e, \u0441\u0434\u0435\u043b\u0430\u043d\u043e \u0422\u043e\u043d\u0438! \u0422\u0430\u043c \u0431\u044b\u043b\u043e $200 \u0448\u0442\u0443\u043a \u043d\u0430\u043b\u043e\u043c!";
        talk12Esp[0] = "-Todo hecho, de Tony! Tomé $ 200 mil en efectivo!";
        talk12Eng[1] = "-Well done, Carl, yours is $50 thousand!";
        talk12Rus[1] = "-\u041c\u043e\u043b\u043e\u0434\u0435\u0446, \u041a\u0430\u0440\u043b, \u0442\u0432\u043e\u0438\u0445 $50 \u043a\u043e\u0441\u0430\u0440\u0435\u0439!";
        talk12Esp[1] = "-Bien hecho, Carl, ganado otros $ 50 mil!";
        talk12Eng[2] = "Again need drive one car from another storehouse.";
        talk12Rus[2] = "Нужно пригнать сюда еще тачку. Она стоит возле вот этого склада.";
        talk12Esp[2] = "Una vez más necesario conducir un coche de ese almacén.";
        // The English text at index 3 equals talk5's index 3, but the Russian and Spanish texts
        // differ. Each language array is set on its own, so a match in one language says nothing
        // about the others.
        talk12Eng[3] = "-I love to drive good cars.";
        talk12Rus[3] = "-\u0422\u0430\u043a\u0438\u0435 \u0437\u0430\u0434\u0430\u043d\u0438\u044f \u043c\u043e\u0438 \u043b\u044e\u0431\u0438\u043c\u044b\u0435, \u0422\u043e\u043d\u0438!";
        talk12Esp[3] = "-Estos son mi trabajo favorito, de Tony!";
        // Six lines. Indices 2 and 3 have no leading dash, and index 5 repeats talk6's index 5.
        talk13Eng = new string[6];
        talk13Rus = new string[6];
        talk13Esp = new string[6];
        talk13Eng[0] = "-Car in your yard, Tony! Now what?";
        talk13Rus[0] = "-\u0422\u0430\u0447\u043a\u0430 \u0432\u043e \u0434\u0432\u043e\u0440\u0435, \u0422\u043e\u043d\u0438! \u0427\u0442\u043e \u0442\u0435\u043f\u0435\u0440\u044c?";
        talk13Esp[0] = "-Coche en el patio, de Tony! ¿Ahora que?";
        talk13Eng[1] = "-Well, Carl! For your work get $ 3k.";
        talk13Rus[1] = "-\u0425\u043e\u0440\u043e\u0448\u043e, \u041a\u0430\u0440\u043b! \u0417\u0430 \u0440\u0430\u0431\u043e\u0442\u0443 \u0442\u0435\u0431\u0435 $ 3k.";
        talk13Esp[1] = "-Bueno, Carl! Para los trabajos de obtener $ 3k.";
        talk13Eng[2] = "Here address. Another office, rob it. There much money today!";
        talk13Rus[2] = "Вот адрес. Вот еще один офис для грабежа. Там сегодня куча денег.";
        talk13Esp[2] = "Aquí está la dirección. Otra oficina, robarlo. . Hay mucho dinero hoy!";
        talk13Eng[3] = "But there is armed guard.";
        talk13Rus[3] = "Но там есть вооруженная охрана.";
        talk13Esp[3] = "Pero hay un guardia armado.";
        talk13Eng[4] = "-It will be done, Tony!";
        talk13Rus[4] = "-\u0411\u0443\u0434\u0435\u0442 \u0441\u0434\u0435\u043b\u0430\u043d\u043e, \u0422\u043e\u043d\u0438!";
        talk13Esp[4] = "-Así se hará, de Tony!";
        talk13Eng[5] = "-I screwed up, Tony! But ready to fix it! What can be done?";
        talk13Rus[5] = "-\u042f \u043b\u0430\u0436\u0430\u043d\u0443\u043b, \u0422\u043e\u043d\u0438! \u041d\u043e \u0433\u043e\u0442\u043e\u0432 \u0432\u0441\u0435 \u0438\u0441\u043f\u0440\u0430\u0432\u0438\u0442\u044c! \u0427\u0442\u043e \u043c\u043e\u0436\u043d\u043e \u0441\u0434\u0435\u043b\u0430\u0442\u044c?";
        talk13Esp[5] = "-Cometí un error, de Tony! ¿Qué se puede hacer?";
        // Four lines, indices 0 to 3. Index 2 is the only one without a leading dash.
        talk14Eng = new string[4];
        talk14Rus = new string[4];
        talk14Esp = new string[4];
        talk14Eng[0] = "-All OK, Tony! There was $ 300 thousand in cash!";
        talk14Rus[0] = "-\u0412\u0441\u0435 \u041e\u041a, \u0441\u0434\u0435\u043b\u0430\u043d\u043e \u0422\u043e\u043d\u0438! \u0422\u0430\u043c \u0431\u044b\u043b\u043e $300 \u0448\u0442\u0443\u043a \u043d\u0430\u043b\u043e\u043c!";
        talk14Esp[0] = "-Todo hecho, de Tony! Tomé $ 300 mil en efectivo!";
        talk14Eng[1] = "-Well done, Carl, yours is $100 thousand!";
        talk14Rus[1] = "-\u041c\u043e\u043b\u043e\u0434\u0435\u0446, \u041a\u0430\u0440\u043b, \u0442\u0432\u043e\u0438\u0445 $100 \u043a\u043e\u0441\u0430\u0440\u0435\u0439!";
        talk14Esp[1] = "-Bien hecho, Carl, ganado otros $ 100 mil!";
        talk14Eng[2] = "You go on meeting at parking of supermarket. Get ready for shootout.";
        talk14Rus[2] = "Нужно сгонять на стрелку на стоянке у супермаркета. Готовься к перестрелке.";
        talk14Esp[2] = "Debe ir a la reunión en el aparcamiento del supermercado. Prepárese para el disparo.";
        talk14Eng[3] = "-It will be done, Tony!";
        talk14Rus[3] = "-\u0411\u0443\u0434\u0435\u0442 \u0441\u0434\u0435\u043b\u0430\u043d\u043e, \u0422\u043e\u043d\u0438!";
        talk14Esp[3] = "-Así se hará, de Tony!";
        // Six lines. Indices 2 to 4 have no leading dash, and index 1 is identical in every
        // language to talk16's index 1.
        talk15Eng = new string[6];
        talk15Rus = new string[6];
        talk15Esp = new string[6];
        talk15Eng[0] = "-I killed all at the meeting, Tony!";
        talk15Rus[0] = "-\u042f \u0437\u0430\u043c\u043e\u0447\u0438\u043b \u0432\u0441\u0435\u0445 \u043d\u0430 \u0441\u0442\u0440\u0435\u043b\u043a\u0435, \u0422\u043e\u043d\u0438!";
        talk15Esp[0] = "-Maté a todos en la reunión, de Tony!";
        talk15Eng[1] = "-I believed in you, Carl! For your work get $10k.";
        talk15Rus[1] = "-\u042f \u0432\u0435\u0440\u0438\u043b \u0432 \u0442\u0435\u0431\u044f, \u041a\u0430\u0440\u043b! \u0417\u0430 \u0440\u0430\u0431\u043e\u0442\u0443 \u0442\u0435\u0431\u0435 $10 \u0448\u0442\u0443\u043a.";
        talk15Esp[1] = "-Yo creía en ti, Carl! Para los trabajos de obtener $ 10k.";
        talk15Eng[2] = "You need to bring the tank here.";
        talk15Rus[2] = "Нужно пригнать сюда танк.";
        talk15Esp[2] = "Tienes que traer el tanque aquí.";
        talk15Eng[3] = "The tank is here at this address.";
        talk15Rus[3] = "Танк стоит вот по этому адресу.";
        talk15Esp[3] = "El tanque se encuentra aquí en esta dirección.";
        talk15Eng[4] = "Be careful, do not shoot anywhere!";
        talk15Rus[4] = "Будь осторожен, не стреляй по куда попало!";
        talk15Esp[4] = "Tenga cuidado, no disparar a cualquier lugar!";
        talk15Eng[5] = "-Everything will be fine!";
        talk15Rus[5] = "-Все бедет хорошо!";
        talk15Esp[5] = "-Todo va a estar bien!";
        // Six lines, the last conversation filled in mode 1. Indices 2 to 4 have no leading dash.
        talk16Eng = new string[6];
        talk16Rus = new string[6];
        talk16Esp = new string[6];
        talk16Eng[0] = "-I have done all with tank, Tony!";
        talk16Rus[0] = "-\u042f \u0440\u0430\u0437\u043e\u0431\u0440\u0430\u043b\u0441\u044f \u0441 \u0442\u0430\u043d\u043a\u043e\u043c, \u0422\u043e\u043d\u0438!";
        talk16Esp[0] = "-He hecho todo con el tanque, de Tony!";
        talk16Eng[1] = "-I believed in you, Carl! For your work get $10k.";
        talk16Rus[1] = "-\u042f \u0432\u0435\u0440\u0438\u043b \u0432 \u0442\u0435\u0431\u044f, \u041a\u0430\u0440\u043b! \u0417\u0430 \u0440\u0430\u0431\u043e\u0442\u0443 \u0442\u0435\u0431\u0435 $10 \u0448\u0442\u0443\u043a.";
        talk16Esp[1] = "-Yo creía en ti, Carl! Para los trabajos de obtener $ 10k.";
        talk16Eng[2] = "I go north, Carl, need to solve some business there. I appoint you the chief gangster in this city.";
        talk16Rus[2] = "Я еду на север, Карл, нужно провернуть кое-какие дела там. Тебя оставляю смотрящим за городом.";
        talk16Esp[2] = "Voy norte, Carl, necesito resolver algunos negocios allí. Yo te nombro jefe mafioso de la ciudad.";
        talk16Eng[3] = "I leave here Hugh Jones to help. But today he was arrested by police for drugs.";
        talk16Rus[3] = "Помошником оставляю твоего кореша Хью Джонса. Но его сегодня задержала полиция за наркоту.";
        talk16Esp[3] = "Os dejo aquí Hugh Jones para ayudar. Pero hoy en día que fue detenido por la policía por las drogas.";
        // The English entry ends with a space inside the literal, while the Russian and Spanish
        // entries at this index do not.
        talk16Eng[4] = "You need to get him out of the police station. Do it - and city is yours! ";
        talk16Rus[4] = "Тебе нужно вытащить его из полицейского участка. Справишься - и город твой!";
        talk16Esp[4] = "Es necesario para sacarlo de la estación de policía. Hacerlo - y la ciudad es tuya!";
        talk16Eng[5] = "-Thank you, Tony, for the trust! In the city will be full order!";
        talk16Rus[5] = "-Благодарю, Тони, за доверие! В городе будет полнейший порядок!";
        talk16Esp[5] = "-Gracias, Tony, por la confianza! La ciudad es pedido completo!";
    }

    /// <summary>
    /// Builds the twelve mode-2 conversations: talk1, talk2, talk4, talk5, talk11, talk19 and
    /// talk30 to talk35. talk3, talk6 to talk10 and talk12 to talk16 are not touched, so in this
    /// mode they keep their serialized contents. The order of blocks matters. talk5 is rebuilt
    /// before the five blocks that copy its entry 0; moving any of them above it would read talk5's
    /// serialized content instead, or throw if that array has no entries.
    /// </summary>
    void FillForGame2()
    {
        // Three lines, indices 0 to 2, replacing the six-line mode-1 version of talk1.
        talk1Eng = new string[3];
        talk1Rus = new string[3];
        talk1Esp = new string[3];
        talk1Eng[0] = "-Hi bro, I wanna work in your gang";
        talk1Rus[0] = "-Привет, братан. Хочу работать в твоей бригаде";
        talk1Esp[0] = "-Hola hermano, quiero trabajar en tu pandilla";
        talk1Eng[1] = "-You need hide drugs in stashes. Addresses send on mobile.";
        talk1Rus[1] = "-Будешь делать закладки. Адреса скину на мобилу. Пакеты возьми на столе";
        talk1Esp[1] = "-Necesitas ocultar drogas en lugares secretos. Direcciones enviar por móvil";
        // The 3 stashes and the 50 for food are plain text in each language. No field here tracks
        // these numbers, so changing them means editing all three strings.
        talk1Eng[2] = "-Make 3 stashes and come back. Avoid cops. Take $ 50 for food";
        talk1Rus[2] = "-Сделай 3 закладки и возвращайся. Не попадись мусорам. Держи 50 $ на еду";
        talk1Esp[2] = "-Haz 3 lugares secretos y vuelve. Evite los policías. Tomar $ 50 por comida";

        // Two lines. The same arrays are used for a different conversation in mode 1, where they
        // hold six lines.
        talk2Eng = new string[2];
        talk2Rus = new string[2];
        talk2Esp = new string[2];
        // The text ends with a space inside the literal, in all three languages. Any value joined
        // directly after it therefore stays one word apart; index 1 has no such space.
        talk2Eng[0] = "So. Stash place ";
        talk2Rus[0] = "Так. Закладка по адресу ";
        talk2Esp[0] = "So. Secreto dirección ";
        talk2Eng[1] = "I'm going to the next place";
        talk2Rus[1] = "Еду на следующее место";
        talk2Esp[1] = "Voy al siguiente lugar";
       
        // Two lines, built the same way as talk2 in this mode. Entry 0 again ends with a space in
        // every language.
        talk4Eng = new string[2];
        talk4Rus = new string[2];
        talk4Esp = new string[2];
        talk4Eng[0] = "So. Last stash ";
        talk4Rus[0] = "Так. Последняя закладка ";
        talk4Esp[0] = "So. Secreto dirección ";
        talk4Eng[1] = "All Done. Go back.";
        talk4Rus[1] = "Все сделано. Надо возвращаться";
        talk4Esp[1] = "Todo listo. Regresa.";

        // Three lines. Entry 0 must be assigned here before any later block copies it; talk11,
        // talk19, talk30, talk33 and talk35 all read it.
        talk5Eng = new string[3];
        talk5Rus = new string[3];
        talk5Esp = new string[3];
        talk5Eng[0] = "-Hi bro. I did everything right";
        talk5Rus[0] = "-Привет, братан. Все разложил как надо";
        talk5Esp[0] = "-Hola hermano. Hice todo como debería";
        // The sum of 100 and the count of 5 packs appear as text in all three languages. Later
        // blocks state their own amounts, such as 250 with 7 packs and 350 with 10 packs, each
        // written out by hand.
        talk5Eng[1] = "-Well done. You earned $ 100. Take another 5 packs.";
        talk5Rus[1] = "-Красавчик. Ты заработал 100 $. Развези еще 5 пакетов.";
        talk5Esp[1] = "-Bien hecho. Has ganado $ 100. Toma otros 5 paquetes";
        talk5Eng[2] = "-Make 3 stashes and come back. Avoid cops!";
        talk5Rus[2] = "-За каждую закладку будешь получать 50 $.";
        talk5Esp[2] = "-Haz 3 lugares secretos y vuelve. Evite los policías!";

        // Three lines. Only entries 1 and 2 are new text, and entry 0 is taken from talk5.
        talk11Eng = new string[3];
        talk11Rus = new string[3];
        talk11Esp = new string[3];
        // Copies the reference to talk5's first line. Strings are immutable, so sharing the
        // reference is the same as repeating the literal. However, assigning a new string to
        // talk5Eng[0] later would not change talk11Eng[0].
        talk11Eng[0] = talk5Eng[0];
        talk11Rus[0] = talk5Rus[0];
        talk11Esp[0] = talk5Esp[0];
        talk11Eng[1] = "-Well done. You earned $ 250. Take another 7 packs.";
        talk11Rus[1] = "-Красавчик. Ты заработал 250 $. Развези еще 7 пакетов";
        talk11Esp[1] = "-Bien hecho. Has ganado $ 250. Toma otros 7 paquetes";
        talk11Eng[2] = "-Soon I can trust you more serious deal";
        talk11Rus[2] = "-Скоро тебе можно будет поручить дело посерьезнее";
        talk11Esp[2] = "-Pronto puedo confiar en ti más serio";
        
        // Three lines, with entry 0 copied from talk5 in each language like talk11's.
        talk19Eng = new string[3];
        talk19Rus = new string[3];
        talk19Esp = new string[3];
        talk19Eng[0] = talk5Eng[0];
        talk19Rus[0] = talk5Rus[0];
        talk19Esp[0] = talk5Esp[0];
        talk19Eng[1] = "-Well done. You earned $ 350. Take another 10 packs.";
        talk19Rus[1] = "-Красавчик. Ты заработал 350 $. Развези еще 10 пакетов";
        talk19Esp[1] = "-Bien hecho. Has ganado $ 350. Toma otros 10 paquetes";
        talk19Eng[2] = "-If you do it, this is the last time";
        talk19Rus[2] = "-Если все сделаешь, то это последний раз";
        talk19Esp[2] = "-Si lo haces, esta es la última vez";

        // Four lines. talk30 and talk34 are the only mode-2 conversations with four entries, so a
        // fixed bound of 3 would miss their last line.
        talk30Eng = new string[4];
        talk30Rus = new string[4];
        talk30Esp = new string[4];
        talk30Eng[0] = talk5Eng[0];
        talk30Rus[0] = talk5Rus[0];
        talk30Esp[0] = talk5Esp[0];
        // The two sums, 500 and 200, are written into each language's text. Nothing in this class
        // adds them, so the stated total exists only as prose.
        talk30Eng[1] = "-Well done. You earned $ 500 + $ 200 bonus.";
        talk30Rus[1] = "-Красавчик. Ты заработал 500 $ + 200 $ бонус.";
        talk30Esp[1] = "-Bien hecho. Has ganado $ 500 + $ 200 prima.";
        talk30Eng[2] = "-You need to carry case with drugs to Tuco Salamanca";
        talk30Rus[2] = "-Нужно отнести кейс с товаром для Туко Саламанка";
        talk30Esp[2] = "-Debes llevar una maleta con drogas para Tuco Salamanca";
        talk30Eng[3] = "-Meeting on island. Be careful. He very dangerous. Take money from him.";
        talk30Rus[3] = "-Встреча на острове. Будь осторожен. Он очень опасен. Возьмеши деньги у него.";
        talk30Esp[3] = "-Encuentro en la isla. Ten cuidado Él es muy peligroso. Toma el dinero de él.";

        // Three lines. Entry 0 is its own text here and is not copied from talk5.
        talk31Eng = new string[3];
        talk31Rus = new string[3];
        talk31Esp = new string[3];
        talk31Eng[0] = "-Hi bro. The police arrested me.";
        talk31Rus[0] = "-Привет, братан. Меня мусора приняли.";
        talk31Esp[0] = "-Hola hermano. La policía me arrestó.";
        talk31Eng[1] = "-I know. I did some calls to free you.";
        talk31Rus[1] = "-Я в курсе. Это я подсуетился, чтобы тебя выпустили.";
        talk31Esp[1] = "-Lo sé. Hice algunas llamadas para liberarte.";
        talk31Eng[2] = "-Make stashes and come back. Avoid cops!";
        talk31Rus[2] = "-Возьми новый товар и развези по старым адресам.";
        talk31Esp[2] = "-Haz lugares secretos y vuelve. Evite los policías!";

        // Two lines. Entry 0 ends with a space in all three languages, like talk2's and talk4's.
        talk32Eng = new string[2];
        talk32Rus = new string[2];
        talk32Esp = new string[2];
        talk32Eng[0] = "-Hello, Tuco! Here drugs in briefcase! Put here. ";
        talk32Rus[0] = "-Привет, Туко! Я принес товар. Товар ставлю сюда. ";
        talk32Esp[0] = "-Hola, Tuco! Aquí drogas en maleta! Puesto aquí. ";
        talk32Eng[1] = "-And I take money. All is OK. I go away.";
        talk32Rus[1] = "-Беру деньги. Все норм. Я ухожу.";
        talk32Esp[1] = "-Y tomo dinero. Todo está bien. Me voy.";

        // Three lines, with entry 0 again copied from talk5, which is already filled at this
        // point.
        talk33Eng = new string[3];
        talk33Rus = new string[3];
        talk33Esp = new string[3];
        talk33Eng[0] = talk5Eng[0];
        talk33Rus[0] = talk5Rus[0];
        talk33Esp[0] = talk5Esp[0];
        talk33Eng[1] = "-OK. Need take pick-up truck behind my house and drive to place where store barrel with raw-material for meth.";
        talk33Rus[1] = "-Ок. Нужно пикап за моим домом и съездей забери бочку с сырьем для мета.";
        talk33Esp[1] = "-Debe llevar camioneta detrás de mi casa y conducir hasta lugar donde se almacena barril con materia para met.";
        talk33Eng[2] = "-This barrel deliver to the meth laboratory, address her.";
        talk33Rus[2] = "-Эту бочку отвезешь в лабораторию по этому адресу.";
        talk33Esp[2] = "-Este barril se entrega al laboratorio de met. El sumador está aquí";

        // Four lines, all written out directly, with no copy from talk5.
        talk34Eng = new string[4];
        talk34Rus = new string[4];
        talk34Esp = new string[4];
        talk34Eng[0] = "-I delivered barrel of raw-mat to laboratory.";
        talk34Rus[0] = "-Я доставил бочку с сырьем в лабораторию.";
        talk34Esp[0] = "-Entregué el barril de materias primas al laboratorio.";
        talk34Eng[1] = "-Take briefcase with ready meth and deliver it to Tuco.";
        talk34Rus[1] = "-Возьми у ребят чемодан с готовым товаром и отнеси Туко.";
        talk34Esp[1] = "-Llevar una cartera con met preparada y entregársela a Tuco.";
        talk34Eng[2] = "-He awaits you on the same island.";
        talk34Rus[2] = "-Он будет ждать на том же острове.";
        talk34Esp[2] = "-Él te espera en la misma isla.";
        talk34Eng[3] = "-Ok. I drive to Tuco.";
        talk34Rus[3] = "-Все понятно. Я погнал к Туко.";
        talk34Esp[3] = "-De acuerdo. Conduje a Tuco.";

        // Three lines, the last mode-2 block; entry 0 is copied from talk5 like the other copying
        // blocks.
        talk35Eng = new string[3];
        talk35Rus = new string[3];
        talk35Esp = new string[3];
        talk35Eng[0] = talk5Eng[0];
        talk35Rus[0] = talk5Rus[0];
        talk35Esp[0] = talk5Esp[0];
        talk35Eng[1] = "-Well done. You earned $ 20 000.";
        talk35Rus[1] = "-Красавчик. Ты заработал 20 000$.";
        talk35Esp[1] = "-Bien hecho. Has ganado $ 20 000.";
        talk35Eng[2] = "-Need take the gun on the island.";
        talk35Rus[2] = "-Нужно забрать ствол на острове.";
        talk35Esp[2] = "-Tienes que tomar el arma en la isla.";
    }     
    /////////////Game 1 Box//////////////////////////////
    public static string[] Mission1String = new string[]{"Go to the house", "Найди дом", "Encuentra la casa"};    
    /// <summary>
    /// The mission arrays are numbered 1 to 16 in the field names. Each one is a separate field, so
    /// no array of missions exists to index by number.
    /// </summary>
    public static string[] Mission2String = new string[]{"Back to Tony's house", "Вернуться к дому Тони", "Volver a la casa de Tony"};
    public static string[] Mission3String = new string[]{"Find dealer home", "Найти дом дилера", "Encontrar distribuidor casa"};
    public static string[] Mission4String = new string[]{"Take money", "Забрать деньги", "Toma el dinero"};
    public static string[] Mission5String = new string[]{"Find the way out", "Найти выход", "Encontrar la salida"};
    public static string[] Mission6String = new string[]{"Pass briefcase to dealer", "Отнести портфель дилеру", "Pase al distribuidor maletín"};
    public static string[] Mission7String = new string[]{"Find guy with bat", "Найти парня с битой", "Encontrar chico con bate"};
    public static string[] Mission8String = new string[]{"Find white car near warehouse", "Найти белую машину у склада", "Encuentra coche blanco en almacén"};  
    public static string[] Mission9String = new string[]{"Find guy with gun", "Найти парня с пистолетом", "Encuentra tipo con pistola"};      
    public static string[] Mission10String = new string[]{"Meeting on the market", "Стрелка на рынке", "Reunión sobre el mercado"};      
    public static string[] Mission11String = new string[]{"Find office for robbery", "Найти офис для ограбления", "Encuentra la oficina por robo"};      
    public static string[] Mission12String = new string[]{"Meeting at parking of supermarket", "Стрелка на стоянке у супермаркета", "Reunión en aparcamiento supermercado"};      
    public static string[] Mission13String = new string[]{"Find tank", "Найти танк", "Encuentra el tanque "};      
    public static string[] Mission14String = new string[]{"Find police station", "Найти полицейский участок", "Encontrar estación de policía"};      
    /// <summary>
    /// The English and Spanish entries equal those of PoliceBuildinfString, but the Russian entry
    /// differs, so the two arrays do not give the same text in every language.
    /// </summary>
    public static string[] Mission15String = new string[]{"Find Hugh Johnson", "Найти Хью Джонса", "Encuentra Hugh Johnson"};      
    public static string[] Mission16String = new string[]{"Hiding from police in warehouse", "Спрятаться от полиции на складе", "Escondiéndose de policía en almacén"};      
    
    //////////////////////////////////////////////////////////////////    
    
    //////////////// General Menu Box /////////////////////////////
    public static string[] ReturnString = new string[]{"Return", "Назад", "Retorno"};      
    public static string[] GameMenuString = new string[]{"Game menu", "Меню игры", "Menú juego"};      
    public static string[] PlayGameString = new string[]{"Play game", "Играть", "Jugar"};      
    public static string[] OptionsString = new string[]{"Options", "Опции", "Opciones"};      
    /// <summary>
    /// The Russian entry begins with a space inside the literal, as does MapGameString's. That
    /// space is shown as stored.
    /// </summary>
    public static string[] ExitGameString = new string[]{"Exit game", " Выйти", "Salir"};      
    public static string[] MapGameString = new string[]{"Map", " Карта", "Mapa"};      
    public static string[] GameMenuOptionsString = new string[]{"Game options", "Опции игры", "Opciones juego"};      
    /// <summary>
    /// The Russian and Spanish entries are the same as in GameLanguageString, while the English
    /// ones differ.
    /// </summary>
    public static string[] LanguageString = new string[]{"Language", "Язык игры", "Idioma del juego"};      
    public static string[] DeleteGameString = new string[]{"Delete game", "Удалить игру", "Reiniciar el juego"};      
    public static string[] GameLanguageString = new string[]{"Game language", "Язык игры", "Idioma del juego"};      
    /// <summary>
    /// All three entries hold the same word, so the result does not depend on the language index
    /// used. The Russian and Spanish name arrays below work the same way.
    /// </summary>
    public static string[] GameLanguageEngString = new string[]{"english", "english", "english"};      
    public static string[] GameLanguageRusString = new string[]{"русский", "русский", "русский"};      
    public static string[] GameLanguageEspString = new string[]{"español", "español", "español"};      
    ////////////////////////////////////////////////////////////////
    
    /////////////Office Box//////////////////////////////
    public static string[] TakeMoneyString = new string[]{"To knockout dealer and his friend, and take his money", "Вырубить дилера и его кореша, забрать их деньги", "Para noquear distribuidor y su amigo, y tomar su dinero"};      
    public static string[] Office1String = new string[]{"Take money in cabinet of boss", "Взять деньги в кабинете у босса", "Tomar el dinero en el gabinete del jefe"};      
    public static string[] Office2String = new string[]{"Take the money in the back room", "Взять деньги в дальнем кабинете", "Tomar el dinero en la trastienda"};      
    /// <summary>
    /// The field name is used as it stands. See Mission15String for how its entries compare.
    /// </summary>
    public static string[] PoliceBuildinfString = new string[]{"Find Hugh Johnson", "Найди Хью Джонсона", "Encuentra Hugh Johnson"};      
    //////////–///////////////////////////////////////
    
    public static string[] YesString = new string[]{"yes", "да", "sí"};      
    public static string[] NoString = new string[]{"no", "нет", "no"};   
    /////////////Object's names/////////////////   
    public static string[] HospitalString = new string[]{"Hospital", "Больница", "Hospital"};      
    public static string[] PoliceString = new string[]{"Police", "Полиция", "Policía"};      
    public static string[] PizzaString = new string[]{"Pizza", "Пицца", "Pizza"};      
    /// <summary>
    /// The wording differs from NotEnoughMoney, so the two are not interchangeable.
    /// </summary>
    public static string[] PizzaNoMoneyString = new string[]{"No money", "Нет денег", "No hay dinero"}; 
    /// <summary>
    /// The field name is used as it stands; its entries hold the gas station label.
    /// </summary>
    public static string[] HasString = new string[]{"Gas station", "Заправка", "Gasolinera"};      
    public static string[] YourPositionString = new string[]{"Your position", "Ваше место", "Tu posición"};      
    /// <summary>
    /// The field name is used as it stands; it holds a single word per language.
    /// </summary>
    public static string[] NextMissiionString = new string[]{"Mission", "Миссия", "Misión"};      
    public static string[] DrugDealerString = new string[]{"Drug dealer", "Наркодилер", "Traficante"};      
    public static string[] OfficeString = new string[]{"Office", "Офис", "Oficina"};      
    public static string[] MarketString = new string[]{"Market", "Рынок", "Mercado"};      
    public static string[] SupermarketString = new string[]{"Supermarket", "Супермаркет", "Supermercado"};      
    public static string[] WarehouseString = new string[]{"Warehouse", "Склад", "Almacén"};      
    public static string[] FactoryString = new string[]{"Factory", "Завод", "Fábrica"};      
    public static string[] TankString = new string[]{"Tank", "Танк", "Tanque"};      
    ///////////////////////////////////////////////////////////
    ////////// Hospital Box /////////////////////////////
    public static string[] HospitalCureAskString = new string[]{"We will cure you, if you watch the video", "Мы вылечим вас, если посмотрите видео", "Vamos a curar, si usted mira el vídeo"};      
    /// <summary>
    /// The hint about the map is part of each language's text.
    /// </summary>
    public static string[] HospitalMessage = new string[]{"Health is low, go to hospital (see on map)", "Здоровье на нуле, гони в больницу (см на карте)", "Salud es baja, vaya al hospital (ver en mapa)"};      
    /////////////////////////////////////////////////////////////
    //////// Pizza Box///////////////////////////
    public static string[] PizzaEatAskString = new string[]{"Cost of pizza 5 $", "Стоимость пиццы 5 $", "La pizza cuesta $ 5"};      
    ///////////////////////////////////////////////////////////
    /////////// Gas Box/////////////////////////////
    public static string[] GasStationAskString = new string[]{"We fill the car, if you watch the video", "Мы заправим машину, если посмотрите видео", "Llenamos el coche, si usted mira el vídeo"};      
    public static string[] GasLowMessage = new string[]{"Gasoline empty, drive to gas station (see on map)", "Бензин кончается, гони на заправку (см на карте)", "Gasolina vacía, conducir gasolinera (ver en mapa)"};      
    /////////////////////////////////////////////////////////////
    //////// Menu Message///////////////////////////////////
    public static string[] ExitMenuMessage = new string[]{"For exit to menu, click on map in corner", "Для выхода в меню кликните по карте в углу", "Para entrar menú, clic mapa en la esquina"};      
    public static string[] HelicopterMessage = new string[]{"Helicopter is in the air. Shoot from air. Run!", "Вертолет летит в небе. Будет стрелять. Беги!", "Helicóptero está en aire. Dispara desde aire. ¡Correr!"};      

    /////////////////////////////////////////////////////////////

    /////////////Shop Game String /////////////////////////
    public static string[] GameShopString = new string[]{"Turn off advertisement", "Выключить рекламу", "Desactive la publicidad"};      
    public static string[] GameRestorePurchasesString = new string[]{"Restore purchases", "Восстановить покупки", "Restaurar las compras"};      
    public static string[] GamePurchasedString = new string[]{"Purchased", "Куплено", "Comprado"};     
    ///////////////////////////////////////////////////////

    public static string[] AlarmNeedRest = new string[]{"need rest", "нужно отдохнуть", "necesito descansar"};      
    public static string[] AlarmReadyRun = new string[]{"Ready", "Готов", "Listo"};      
    public static string[] Arrested = new string[]{"Arrested", "Арестован", "Detenido"};      
    /// <summary>
    /// The English and Spanish entries hold the same word.
    /// </summary>
    public static string[] NockDown = new string[]{"Knockout", "Нокаут", "Knockout"};      
    /// <summary>
    /// The text assumes a delivery target, but no field here refers to one; it is a plain message
    /// in each language.
    /// </summary>
    public static string[] NeedBarrel = new string[]{"Need deliver Barrel with raw-mat to here!", "Нужно привести бочку с сырьем сюда!", "Necesita entregar barril con materia prima aquí!"};      
    public static string[] NotEnoughMoney = new string[]{"Not enough money", "Не достаточно денег", "No suficiente dinero"};      
    /// <summary>
    /// The question mark is stored inside each entry, so text placed after this label follows it
    /// directly.
    /// </summary>
    public static string[] Buy = new string[]{"Buy?", "Купить?", "Comprar?"};      
}

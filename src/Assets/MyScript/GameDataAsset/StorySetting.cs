/*
 * Holds the game's scripted scenes as one static lookup table. Each scene name maps to an array of
 * StorySettingBase entries, listed in the order the scene's lines read. Each entry's data string
 * packs seven comma-separated fields: the text, a displayed name, then five keys. The table is
 * built once by its field initializer and read through the type rather than through a component
 * instance. Some entries also set eventCG, and the last entries of Story8 and Story11 carry a
 * finishAction callback and slowWhiteOut=true, which switch to the layout named Layout_Clear.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Derives from MonoBehaviour, but its only member is the static table, so callers can read the
/// scene data without any instance of this component existing in a scene.
/// </summary>
public class StorySetting : MonoBehaviour {

/// <summary>
/// The keys are Story1 through Story11 plus test. Reading a key that is absent through the
/// Dictionary indexer throws KeyNotFoundException. The field is public, static and mutable, so any
/// code can add, replace or remove a scene, and every reader sees the change for as long as the
/// type stays loaded.
/// </summary>
public static Dictionary<string,StorySettingBase[]> storySetting = new Dictionary<string,StorySettingBase[]>(){
	{"Story1",new StorySettingBase[]{
			new StorySettingBase{
				// In this first entry the text is followed by three empty fields, then BlackBG,
				// noBGM and noSE. Lines written with empty name fields carry no speaker. Character
				// lines, such as the third entry, fill those three slots instead, for example マリー,
				// Mary and Tere. The \n inside the text is a C# escape, so the stored string holds
				// a real line break. None of the text fields in this table contains an ASCII
				// comma, which keeps each line at exactly seven comma-separated fields.
				data="空気の綺麗な田舎の村に、大きな古い館があった。,,,,BlackBG,noBGM,noSE"
			},
			new StorySettingBase{
				data="誰も住んでいないこの場所を、\n人々は呪いの館と呼んだ。。。,,,,BlackBG,noBGM,noSE"
			},
			new StorySettingBase{
				data="こんばんわ……。\n誰かいませんか……？,マリー,Mary,Tere,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="いるわけないよね……\nこの館、火事があって以降は誰も住んでいないもの,マリー,Mary,Komari,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="こんばんはお嬢さん。,？？？,Reone,Hohoemi,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="わわぁ！出たぁ～～！！\nオバケ～！,マリー,Mary,Odoroki,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="いかにも！\n我こそはこの館に住み着く死神である！,？？？,Reone,Ikari,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="きゃあぁーー！,マリー,Mary,Naki,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="……なんてね！\n冗談ですよ,？？？,Reone,Warai,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="んええー！\nぐすっ、うええーーん！,マリー,Mary,Naki,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="おっと、これはいけない。少々悪ふざけが過ぎましたね。,？？？,Reone,Odoroki,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="泣かないでお嬢さん。私は怖いものじゃありませんから。,？？？,Reone,Tere,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="申し遅れました。私の名前はレオーネ。\nこの館の執事をしています。,レオーネ,Reone,Hohoemi,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="ぐすっ、わたしマリー。\n村の外れにあるおばあさまの家で暮らしているの,マリー,Mary,Naki,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="マリーお嬢さん。何故お嬢さんは、\nこんな夜中に一人でここにいらしたのですか？,レオーネ,Reone,Hohoemi,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="わたし、どうしてもこの館の子供部屋から、\nお人形を取ってこなくちゃいけないの。,マリー,Mary,Hohoemi,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="わたし弱虫だから、お友達みんなから仲間外れにされてて……。,マリー,Mary,Tere,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="この館は幽霊の館って呼ばれてるじゃない？,マリー,Mary,Komari,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="とくに子供部屋は女の子の幽霊が出るって、\nもっぱらの噂なの。,マリー,Mary,Naki,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="子供部屋からお人形取ってくれば、\nみんなが仲間に入れてくれるって言うんだ……。,マリー,Mary,NigaWarai,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="なるほど。\nつまり、根性試しですね。,レオーネ,Reone,Huum,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="しかし、誰も住んでいないとはいえ、\nここは私有地です。,レオーネ,Reone,Ikari,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="んう……。,マリー,Mary,Tere,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="物を持ち出せば泥棒ですし、\n勝手に歩き回るなんて言語道断です,レオーネ,Reone,Odoroki,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="んうぅ～～……っ。,マリー,Mary,Komari,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="なので、私も一緒について行きます。お人形をみんなに見せた後は、必ずここに返しに来る事。,レオーネ,Reone,Warai,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="レオーネも一緒に来てくれるの？,マリー,Mary,WithWarai,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="ありがとう！,マリー,Mary,Warai,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="怪我でもされたら後が大変ですからね,レオーネ,Reone,Tere,blackAlpha,noBGM,noSE"
			},
	}},
	{"Story2",new StorySettingBase[]{
			new StorySettingBase{
				// Every entry of Story2 keeps the last three fields at blackAlpha, noBGM and noSE.
				// From line to line, only the text, the two names and the fourth-field key change.
				data="あれ？お人形どこにもない！,マリー,Mary,Odoroki,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="どうやら、ある程度の物は片付けられてしまったようですね。,レオーネ,Reone,Komari,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="仕方ない。ひと部屋づつ確認していくしかないか。,レオーネ,Reone,Something,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="そんなぁ～～……,マリー,Mary,Komari,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="おやおや、もう疲れてしまいましたか？,レオーネ,Reone,Hohoemi,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="そうだ！\nおんぶいたしましょうか！,レオーネ,Reone,Warai,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="私はレディよ？\nおんぶなんて歳じゃないわ！,マリー,Mary,Ikari,blackAlpha,noBGM,noSE"
			},
	}},
	{"Story3",new StorySettingBase[]{
			new StorySettingBase{
				// Story3 uses the same character layout throughout, with blackAlpha, noBGM and
				// noSE in the last three fields. Its fourth field takes keys such as Default, Joke
				// and Pokan, which recur in later scenes.
				data="ここを渡るのは、お嬢さんだけでは危険ですね。,レオーネ,Reone,Default,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="私が運んでさし上げましょう,レオーネ,Reone,Hohoemi,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="嫌！おんぶする気でしょ！\nおんぶなんて歳じゃないもんっ！,マリー,Mary,Ikari,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="そんな事するわけないでしょう。\n失礼します。,レオーネ,Reone,Odoroki,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="きゃあ！！！,マリー,Mary,Odoroki,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="さあ、渡りますよ。\n落ちないように私の首に手を回してください。,レオーネ,Reone,Joke,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="（わあ……、すごい！わたし、お姫様抱っこされてる……！）,マリー,Mary,Pokan,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="すごいすごい、本当にレディになったみたい！\nこれ、絵本で100回くらい見たよう！,マリー,Mary,Warai,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="アハハ。あまり私を笑わせないでください。\nウッカリ落ちてしまいますよ？,レオーネ,Reone,Warai,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="わわ！やだやだ！\n冗談じゃないよう！,マリー,Mary,Odoroki,blackAlpha,noBGM,noSE"
			},
	}},
	{"Story4",new StorySettingBase[]{
			new StorySettingBase{
				// Lines of inner thought in Story4 are ordinary entries. The parentheses are just
				// characters inside the text field, and no separate field or flag marks them.
				data="ぷはぁ。色んな所を探し回って疲れちゃった。,マリー,Mary,Pokan,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="私も、お嬢さんが散らかした後を整理するのに\n疲れました。,レオーネ,Reone,NigaWarai,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="んぐぐ、ごめんなさい……。,マリー,Mary,Komari,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="いえいえ。これが私の仕事ですから。\nお嬢さんは気にせず、存分に大暴れしてください。,レオーネ,Reone,Joke,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="わたし、レディだから大暴れしないもん……,マリー,Mary,Ikari,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="いえいえ。お嬢さんくらいのお年頃なら、\n元気が一番ですから。,レオーネ,Reone,Warai,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="（こういう小言の憎たらしさ、少し懐かしいな……）,マリー,Mary,NigaWarai,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="（昔もこうして、色んな所を登ったりしたっけ）,マリー,Mary,Nikoniko,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="（大事な花瓶を割って、お母様には内緒にしてって泣きついて……）,マリー,Mary,Warai,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="あれっ？それっていつの事だっけ……。\n誰に泣きついたんだっけ？,マリー,Mary,Pokan,blackAlpha,noBGM,noSE"
			},
	}},
	{"Story5",new StorySettingBase[]{
			new StorySettingBase{
				// Even a line whose text is only an ellipsis, such as the eleventh entry of
				// Story5, still supplies all seven fields. An entry with fewer commas would leave
				// later fields missing for whatever splits this string.
				data="わたし、この館…初めてじゃない気がする…,マリー,Mary,Odoroki,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="ねえレオーネ？\nあなたはずっと、ここで働いていたんでしょう？,マリー,Mary,KomariShian,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="わたし、ここに来たことあるよね？\nあなたに会ったこと、あるよね？,マリー,Mary,Tere,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="初めて入る部屋なのに、知らないはずの\n家具なのに、どれもとっても懐かしいの……。,マリー,Mary,KomariShian,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="きっとわたし、小さい頃、この館に来たことがあるのかも？,マリー,Mary,Pokan,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="そうだとしたら、レオーネ！あなたきっと、\n私のお父さんとお母さんに会ったことあるわ！,マリー,Mary,Odoroki,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="わたし、物心つく前にひとりぼっちになったから、\nお父さんとお母さんの顔を覚えてないの……,マリー,Mary,Tere,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="おばあちゃんの家で、毎日ずっと、お父さんとお母さんが迎えに来るのを待ってるの,マリー,Mary,Komari,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="レオーネお願い！思い出して！\nわたし、この館に来たことあるでしょう？！,マリー,Mary,ikari,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="残念ですが……、私の覚えにはありません。,レオーネ,Reone,Komari,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="……,マリー,Mary,Komari,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="ですがお嬢さん、あなたは……。,レオーネ,Reone,Odoroki,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="ううん。変な事言ってごめんなさい。,マリー,Mary,NigaWarai,blackAlpha,noBGM,noSE"
			},
	}},
	{"Story6",new StorySettingBase[]{
			new StorySettingBase{
				// Every entry of Story6 puts TatieNashi in the third field and Sutiru2 in the
				// fifth, but still fills the fourth field with a key such as Tere or Hannaki. By
				// contrast, the eventCG entries of Story8 and Story11 leave the fourth field empty
				// when the third is TatieNashi.
				data="（この写真の女の子、わたしだ。とっても小さいけれど……）,マリー,TatieNashi,Odoroki,Sutiru2,noBGM,noSE"
			},
			new StorySettingBase{
				data="（幸せそうに笑ってる……）,マリー,TatieNashi,Tere,Sutiru2,noBGM,noSE"
			},
			new StorySettingBase{
				data="（……隣にいるのはお父さんとお母さん？）,マリー,TatieNashi,Tere,Sutiru2,noBGM,noSE"
			},
			new StorySettingBase{
				data="（一番端に立っているのは……）,マリー,TatieNashi,Komari,Sutiru2,noBGM,noSE"
			},
			new StorySettingBase{
				data="これはあなたね？レオーネ…,マリー,TatieNashi,Tere,Sutiru2,noBGM,noSE"
			},
			new StorySettingBase{
				data="はい,レオーネ,TatieNashi,Hannaki,Sutiru2,noBGM,noSE"
			},
			new StorySettingBase{
				data="ここに写っているのはわたし。\nこの館に暮らしていた家族は、わたしたち。,マリー,TatieNashi,Tere,Sutiru2,noBGM,noSE"
			},
			new StorySettingBase{
				data="……。,レオーネ,TatieNashi,Komari,Sutiru2,noBGM,noSE"
			},
			new StorySettingBase{
				data="はい。マリーお嬢様。その通りでございます。,レオーネ,TatieNashi,Tere,Sutiru2,noBGM,noSE"
			},
			new StorySettingBase{
				data="この時の事は何も思い出せないけど……わかるよ,マリー,TatieNashi,Komari,Sutiru2,noBGM,noSE"
			},
			new StorySettingBase{
				data="わたし、この館が……\nこの写真に写ってる人たちが大好きだった,マリー,TatieNashi,Naki,Sutiru2,noBGM,noSE"
			},
			new StorySettingBase{
				data="ああ……、その言葉を聞けただけで\n私の心は浮かばれます。,レオーネ,TatieNashi,Hannaki,Sutiru2,noBGM,noSE"
			},
			new StorySettingBase{
				data="天国にいらっしゃる旦那様と奥様も、\nきっと喜んでくださることでしょう。,レオーネ,TatieNashi,Joke,Sutiru2,noBGM,noSE"
			},
			new StorySettingBase{
				data="天国……。\nじゃあ、わたしのお父さんとお母さんは……。,マリー,TatieNashi,Komari,Sutiru2,noBGM,noSE"
			},
			new StorySettingBase{
				data="残念ですが、数年前の火事で……,レオーネ,TatieNashi,Komari,Sutiru2,noBGM,noSE"
			},
			new StorySettingBase{
				data="けれど、けして心中などではございません！\n館の噂は真実ではないのです！,レオーネ,TatieNashi,Odoroki,Sutiru2,noBGM,noSE"
			},
			new StorySettingBase{
				data="旦那様は、奥様とマリーお嬢様を何よりも大切にしていました。,レオーネ,TatieNashi,Tere,Sutiru2,noBGM,noSE"
			},
			new StorySettingBase{
				data="あの日、私さえしっかりしていれば……。,レオーネ,TatieNashi,Komari,Sutiru2,noBGM,noSE"
			},
	}},
	{"Story7",new StorySettingBase[]{
			new StorySettingBase{
				// Story7 returns to the common layout of Mary or Reone in the third field with
				// blackAlpha, noBGM and noSE. Hannaki, last used with TatieNashi in Story6,
				// appears here alongside Reone.
				data="レオーネ、さっきから元気ないね。\nもしかして眠い？,マリー,Mary,Pokan,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="おっと失礼。夜明けが近いからでしょうか、\n少しぼんやりしていました,レオーネ,Reone,Warai,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="お嬢様の方がお気持ち的にお辛いでしょうに……\n私がこれでは本当にいけませんね。,レオーネ,Reone,Tere,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="わたしは平気よ？お父さんとお母さんが\n死んじゃってたのはショックだけど……,マリー,Mary,NigaWarai,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="お父さんとお母さんは、わたしを捨てたわけじゃ\nないってわかったから、少し嬉しい。,マリー,Mary,WithWarai,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="ふたりがわたしをちゃんと愛してくれていたって、しっかり分かったから。むしろ安心したの,マリー,Mary,Warai,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="マリーお嬢様は、とってもお強いですね。,レオーネ,Reone,Hannaki,blackAlpha,noBGM,noSE"
			},
	}},
	{"Story8",new StorySettingBase[]{
			new StorySettingBase{
				// The sixth field is not always noBGM. This first entry puts stopSE there and a
				// later one puts milktea, while the entry in between goes back to noBGM. Near the
				// end, Story8 entries set eventCG to the same value as their fifth field, from 001
				// through 008, and leave the fourth field empty. The WhiteBG entry between them
				// sets no eventCG and keeps the Reone and Hannaki keys.
				data="ここは屋根裏部屋。私の部屋です。,レオーネ,Reone,Hohoemi,blackAlpha,stopSE,noSE"
			},
			new StorySettingBase{
				data="レオーネの部屋！ここが？\nお人形はどこ？,マリー,Mary,Odoroki,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="実は、この館に人形はありません。,レオーネ,Reone,Default,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="以前、旦那様が買ってきたビスクドールを、\nマリーお嬢様はひどく怖がりましたから。,レオーネ,Reone,Joke,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="代わりにこちらをどうぞ。,レオーネ,Reone,Tere,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="私はこれをお嬢様に渡すために、\nこの館でずっとお待ちをしておりました,レオーネ,Reone,Tere,blackAlpha,milktea,noSE"
			},
			new StorySettingBase{
				data="わあ、やわらかい！\nこれ……、テディベアだ！,マリー,Mary,Pokan,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="こちらのテディベアは、旦那様があなたのお誕生日にと、用意されたプレゼントでございます。,レオーネ,Reone,Hannaki,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="おてんばなお嬢様が、プレゼントを見つけてしまわないように、私の部屋に隠していました。,レオーネ,Reone,Joke,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="わたし、そんなにおてんばだった？,マリー,Mary,KomariShian,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="ええ。それはもう……、館中引っかき回して、\n棚に登っては盛大に落下したりと……。,レオーネ,Reone,Warai,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="もしかして……、大切な花瓶を割ったりした？,マリー,Mary,Pokan,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="ええ。あなたがあんまり泣くから、\n私が代わりに奥様に怒られましたとも,レオーネ,Reone,Joke,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="んうっ、……ごめんなさい。,マリー,Mary,Komari,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="お嬢様くらいのお年頃は、元気が一番ですから。,レオーネ,Reone,Tere,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="お嬢様が再び館にいらした時、\n私は本当に驚きました。,レオーネ,TatieNashi,,001,noBGM,noSE",eventCG="001"
			},
			new StorySettingBase{
				data="強く健気に生きているあなたをこの目で見ることができて、本当に嬉しかった。,レオーネ,TatieNashi,,001,noBGM,noSE",eventCG="001"
			},
			new StorySettingBase{
				data="旦那様から預かっていたテディベアも\n渡せて……、もう悔いはありません。,レオーネ,TatieNashi,,001,noBGM,noSE",eventCG="001"
			},
			new StorySettingBase{
				data="レオーネ……,マリー,TatieNashi,,002,noBGM,noSE",eventCG="002"
			},
			new StorySettingBase{
				data="ずっと待っててくれて、ありがとうね。,マリー,TatieNashi,,003,noBGM,noSE",eventCG="003"
			},
			new StorySettingBase{
				data="テディベア、大事にするね。\n本当にありがとうね。,マリー,TatieNashi,,003,noBGM,noSE",eventCG="003"
			},
			new StorySettingBase{
				data="マリーお嬢様……,レオーネ,TatieNashi,,003,noBGM,noSE",eventCG="003"
			},
			new StorySettingBase{
				data="マリーの額にそっとレオーネが口付ける,,,,004,noBGM,noSE",eventCG="004"
			},
			new StorySettingBase{
				data="お誕生日、おめでとうございます。,レオーネ,TatieNashi,,005,noBGM,noSE",eventCG="005"
			},
			new StorySettingBase{
				data="どうかこれからも、強く生きてくださいませ。,レオーネ,Reone,Hannaki,WhiteBG,noBGM,noSE"
			},
			new StorySettingBase{
				data="……レオーネ,マリー,TatieNashi,,006,noBGM,noSE",eventCG="006"
			},
			new StorySettingBase{
				data="もうこんな寂しいところで、\n誰かを待たなくてもいいんだよ。,マリー,TatieNashi,,007,noBGM,noSE",eventCG="007"
			},
			new StorySettingBase{
				data="わたしもあなたも、きっと前に進める。,マリー,TatieNashi,,007,noBGM,noSE",eventCG="007"
			},
			new StorySettingBase{
				data="朝日が窓から優しく差し込む。,,,,008,noBGM,noSE",eventCG="008"
			},
			new StorySettingBase{
				data="マリーは家族から贈られたテディベアをしっかり抱いて、屋敷をひとり後にした。,,,,008,noBGM,noSE",eventCG="008"
			,finishAction=(()=>{
				// finishAction sits on the last entry of Story8, which also sets
				// slowWhiteOut=true, and runs the three statements below in order. Any exception
				// thrown by LoftController.KalteView is caught and discarded, so the flag
				// assignment and the layout switch still run after that call throws.
				try{LoftController.KalteView();}catch(System.Exception){}
				// This ending sets Layout_Clear.trueFlag to false, while Story11's finishAction
				// sets it to true. Assigning it before ChangeLayout means anything that runs
				// during the switch already reads this scene's value, not one left over from an
				// earlier finish.
				Layout_Clear.trueFlag=false;
				// Both finishing actions pass the same layout name and true. The two endings
				// therefore differ only in the trueFlag value and in Story8's extra KalteView
				// call.
				L3_LayoutController.ChangeLayout("Layout_Clear",true);
			}),slowWhiteOut=true},
	}},
	{"Story9",new StorySettingBase[]{
			new StorySettingBase{
				// Story9 is a short scene in the common character layout. Like every scene except
				// Story8 and Story11, it sets no finishAction or slowWhiteOut on any entry.
				data="またここに来ちゃった……。,マリー,Mary,Tere,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="火事があったあの日の事……、\n全部思い出さなくちゃいけない気がする,マリー,Mary,Komari,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="遺体は地下のワインセラーで発見されたって、\nレオーネ言ってたっけ。,マリー,Mary,KomariShian,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="ワインセラーの場所を探さなくっちゃ！,マリー,Mary,Ikari,blackAlpha,noBGM,noSE"
			},
	}},
	{"Story10",new StorySettingBase[]{
			new StorySettingBase{
				// Story10 shows the widest mix of values in one scene. Its first six entries put
				// stopSE in the sixth field, and the first line set in the WineKako background
				// puts bgm_maoudamashii_piano33 there. Entries use Mob with the fourth-field keys
				// Syujin and Fujin. The WineKakoFire lines pair TatieNashi with an empty fourth
				// field but set no eventCG. It is also the only scene whose seventh field holds
				// something other than noSE, namely move twice and flash once.
				data="これ、当時の新聞だ！,マリー,Mary,Odoroki,blackAlpha,stopSE,noSE"
			},
			new StorySettingBase{
				data="館の主人が乱心……\n火を放ち、一家心中……！？,マリー,Mary,Tere,blackAlpha,stopSE,noSE"
			},
			new StorySettingBase{
				data="そんな……\nお父さんは、そんな事するわけない！,マリー,Mary,Ikari,blackAlpha,stopSE,noSE"
			},
			new StorySettingBase{
				data="そうよ……\nレオーネも真実じゃないって言っていたわ！,マリー,Mary,Naki,blackAlpha,stopSE,noSE"
			},
			new StorySettingBase{
				data="思い出すのよマリー……\n辛くても、私しか真実を知らないのだから！,マリー,Mary,Naki,blackAlpha,stopSE,noSE"
			},
			new StorySettingBase{
				data="間違ってる……絶対に！,マリー,Mary,Ikari,blackAlpha,stopSE,noSE"
			},
			new StorySettingBase{
				data="そうよ……！,マリー,Mary,Odoroki,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="お父さんの事業が失敗したあの日、\n怖い人たちがたくさん館にやってきたのよ,マリー,Mary,Tere,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="わたしたち一家は、このワインセラーに閉じ込められて、火を付けられて……。,マリー,Mary,Komari,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="それでそれで……,マリー,Mary,Tere,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="屋根裏に潜んでいたレオーネが……、\n私たちを探しに来てくれたの。,マリー,Mary,Naki,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="旦那様！奥様！マリーお嬢様！\nご無事ですか！？,レオーネ,Reone,Odoroki,WineKako,bgm_maoudamashii_piano33,noSE"
			},
			new StorySettingBase{
				data="おお、レオーネ！来てくれたのか！,旦那様,Mob,Syujin,WineKako,noBGM,noSE"
			},
			new StorySettingBase{
				data="すぐに縄を解きますから、\n早くここから逃げましょう！,レオーネ,Reone,Ikari,WineKako,noBGM,noSE"
			},
			new StorySettingBase{
				data="いいやレオーネ、そんな時間はないよ。,旦那様,Mob,Syujin,WineKako,noBGM,noSE"
			},
			new StorySettingBase{
				data="マリーの縄だけ解いて、早くここから逃げて！,奥様,Mob,Fujin,WineKako,noBGM,noSE"
			},
			new StorySettingBase{
				data="そんな……！\n奥様と旦那様を置いていくなんて出来ません！,レオーネ,Reone,Odoroki,WineKako,noBGM,noSE"
			},
			new StorySettingBase{
				data="たとえ縄を切る事が出来ても、\n私たちはこの怪我だ。もう動けない。,旦那様,Mob,Syujin,WineKako,noBGM,noSE"
			},
			new StorySettingBase{
				data="せめてマリーだけでも連れて行ってくれ！,旦那様,Mob,Syujin,WineKako,noBGM,noSE"
			},
			new StorySettingBase{
				data="マリー、どうか元気で。\n私たちがいなくても、幸せに暮らすのよ。,奥様,Mob,Fujin,WineKako,noBGM,noSE"
			},
			new StorySettingBase{
				data="たとえ辛くとも、強く生きるんだぞ,旦那様,Mob,Syujin,WineKako,noBGM,noSE"
			},
			new StorySettingBase{
				data="やなの、やなの！はなして！\nママー！パパー！,マリー,TatieNashi,,WineKakoFire,noBGM,noSE"
			},
			new StorySettingBase{
				data="お嬢様、暴れないで！\n早くお外へ！,レオーネ,TatieNashi,,WineKakoFire,noBGM,move"
			},
			new StorySettingBase{
				data="いけない！二階の床がこちらに崩れてくる！,レオーネ,TatieNashi,,WineKakoFire,noBGM,noSE"
			},
			new StorySettingBase{
				data="きゃああ！ママー！パパー！,マリー,TatieNashi,,WineKakoFire,noBGM,move"
			},
			new StorySettingBase{
				data="レオーネはとっさに私を外に放り投げて、\nわたしを助けてくれた。,マリー,Mary,Tere,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="レオーネは崩れた瓦礫の下敷きになって……\nそれからどうなったか知らない。,マリー,Mary,Komari,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="わたし、すっかり忘れてた。,マリー,Mary,Tere,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="どうして忘れてたんだろう……。\nこんな大切なこと。,マリー,Mary,Naki,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="……,マリー,Mary,Naki,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="えっ、何！？\n今の音はどこから？,マリー,Mary,Odoroki,blackAlpha,noBGM,flash"
			},
	}},
	{"Story11",new StorySettingBase[]{
			new StorySettingBase{
				// Story11 mixes every layout. It opens with stopSE in the sixth field, uses
				// BlackBG narration with tenshinoyume in the sixth field, and has Oudo entries
				// that include a Mob speaker with Obaasan in the fourth field. Its closing entries
				// set eventCG to Sutiru4, matching their fifth field, with an empty fourth field.
				data="これ、レオーネのカルテだ！,マリー,Mary,Ikari,blackAlpha,stopSE,noSE"
			},
			new StorySettingBase{
				data="それに、この日にち……、火事よりも後！？,マリー,Mary,Odoroki,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="もしかして、レオーネは生きているの？,マリー,Mary,Odoroki,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="これ、ロンドンの病院ね。\nここから遠いけど、行けない距離じゃない！,マリー,Mary,Tere,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="家に帰ろう。おばあさまに話さなくちゃ！,マリー,Mary,Ikari,blackAlpha,noBGM,noSE"
			},
			new StorySettingBase{
				data="マリーはおばあさまにレオーネのカルテを見せながら、必死に事情を話した。,,,,BlackBG,noBGM,noSE"
			},
			new StorySettingBase{
				data="おばあさまはすぐにレオーネが入院していた病院に手紙を出してくれた,,,,BlackBG,tenshinoyume,noSE"
			},
			new StorySettingBase{
				data="……数日後、ロンドンの病院から返事が来た。,,,,BlackBG,noBGM,noSE"
			},
			new StorySettingBase{
				data="レオーネは生きていて、病院に入院していた。,,,,BlackBG,noBGM,noSE"
			},
			new StorySettingBase{
				data="頭を強く打った為、足に少し麻痺が残っているが、\n退院後は元気に暮らしているとのことだった。,,,,BlackBG,noBGM,noSE"
			},
			new StorySettingBase{
				data="どうして彼が生きてることを、\n私に教えてくれなかったの？,マリー,Mary,Odoroki,Oudo,noBGM,noSE"
			},
			new StorySettingBase{
				data="幼いあなたに当時の記憶を思い出させたくないという、彼なりの配慮だったようですよ。,おばあさま,Mob,Obaasan,Oudo,noBGM,noSE"
			},
			new StorySettingBase{
				data="そっか……,マリー,Mary,Komari,Oudo,noBGM,noSE"
			},
			new StorySettingBase{
				data="でも、もう大丈夫よ！\nわたし、全部思い出したもの！,マリー,Mary,Ikari,Oudo,noBGM,noSE"
			},
			new StorySettingBase{
				data="きっと、私たちはまた一緒に暮らすわ。\nだって、そうしない理由がないもの,マリー,Mary,Warai,Oudo,noBGM,noSE"
			},
			new StorySettingBase{
				data="マリーはレオーネを村に呼び戻した。,,,,Oudo,noBGM,noSE"
			},
			new StorySettingBase{
				data="またこうしてお嬢様のお世話が出来るなんて、\n夢のようです,レオーネ,TatieNashi,,Sutiru4,noBGM,noSE",eventCG="Sutiru4"
			},
			new StorySettingBase{
				data="ロンドンではお嬢様のことが心配で、\nいつも悪夢を見ていました……,レオーネ,TatieNashi,,Sutiru4,noBGM,noSE",eventCG="Sutiru4"
			},
			new StorySettingBase{
				data="誰もいない暗い館で一人、\nあなたの無事を願う……,レオーネ,TatieNashi,,Sutiru4,noBGM,noSE",eventCG="Sutiru4"
			},
			new StorySettingBase{
				data="とても寂しい夢だった気がします……,レオーネ,TatieNashi,,Sutiru4,noBGM,noSE",eventCG="Sutiru4"
			},
			new StorySettingBase{
				data="寂しい夢はもうおしまいね！,マリー,TatieNashi,,Sutiru4,noBGM,noSE",eventCG="Sutiru4"
			},
			new StorySettingBase{
				data="だって私……\nあなたの横でこうして元気でいるもの,マリー,TatieNashi,,Sutiru4,noBGM,noSE",eventCG="Sutiru4"
			},
			new StorySettingBase{
				data="そうですね。\nとても強いレディになられました。,レオーネ,TatieNashi,,Sutiru4,noBGM,noSE",eventCG="Sutiru4"
			},
			new StorySettingBase{
				data="少々おてんばが過ぎますが……。,レオーネ,TatieNashi,,Sutiru4,noBGM,noSE",eventCG="Sutiru4"
			},
			new StorySettingBase{
				data="しかし、そこが素敵でございます。,レオーネ,TatieNashi,,Sutiru4,noBGM,noSE",eventCG="Sutiru4"
			,finishAction=(()=>{
				// Unlike Story8, this ending makes no KalteView call and needs no try/catch, and
				// it sets trueFlag to true before the layout switch so the switch sees the value
				// for this ending.
				Layout_Clear.trueFlag=true;
				// This is the same switch to Layout_Clear as Story8's ending. The entry carrying
				// this callback also sets slowWhiteOut=true.
				L3_LayoutController.ChangeLayout("Layout_Clear",true);
			}),slowWhiteOut=true},
	}},
	{"test",new StorySettingBase[]{
			new StorySettingBase{
				// The test scene holds a single line in the narration layout, with BlackBG, noBGM
				// and noSE. Code reaches it only by looking up the exact key test.
				data="テスト,,,,BlackBG,noBGM,noSE"
			},
	}},
};

}

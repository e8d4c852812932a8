/*
 * Holds all of the game's on-screen text as public static strings and fills them, along with the
 * logo sprite, for the device language. Awake publishes the component through the static instance.
 * The Start coroutine waits one frame, then runs English followed by the Korean, Chinese and
 * Japanese setters. English assigns its strings unconditionally, and each later setter overwrites
 * them only when Application.systemLanguage matches, so the matching language wins and anything it
 * leaves unassigned keeps the English text. Callers either read the static fields directly or go
 * through GetString with a StaticTextKey, and until Start has run every string is still null.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// The strings are static, so every LocalizationManager shares them and they outlive a change of
/// instance. The logo images and sprites are per-component serialized fields.
/// </summary>
public class LocalizationManager : MonoBehaviour 
{
 
    /// <summary>
    /// Set in Awake to whichever manager woke last. With two managers in a scene, the later Awake
    /// replaces the earlier reference, and it stays null until some manager has woken.
    /// </summary>
    public static LocalizationManager instance;

    /// <summary>
    /// These three images always show the same sprite. Each language setter writes one index into
    /// all three, and a missing reference throws before any string of that language is assigned.
    /// </summary>
    public Image logoImg;
    public Image logoImgConnecting1;
    public Image logoImgConnecting2;

    /// <summary>
    /// Indexed by language: 0 for English, 1 for Chinese, 2 for Korean, 3 for Japanese. Index 0 is
    /// read on every start, so the array needs at least one entry. On a device set to Japanese it
    /// needs four, or the setter throws at index 3.
    /// </summary>
    public Sprite[] logosSprites;

    /// <summary>
    /// Written by the language setters. A field that a language block does not assign keeps the
    /// English value written just before it, and a field no setter assigns stays null.
    /// </summary>
    public static string buy;
	public static string high;
	public static string score;
	public static string start;
	public static string options;
	public static string sound;
	public static string tutorial;
	public static string rateus;
	public static string contact;
	public static string buycoins;
	public static string noads;
	public static string watchAdForFreeCoins;
	public static string restore;
	public static string okay;
	public static string notEnoughCoins;
	public static string notEnoughCoinsGetSomeFromShop;
	public static string noThanks;
	public static string global;
	public static string country;
	public static string rank;
	public static string playerid;
	public static string prize;
	public static string endsIn;
	public static string connectingToTournament;
	public static string connectToInternetToEnterTournament;
	public static string signInInfo;
	public static string signIn;
	public static string claim;
	public static string highscore;
	public static string extraLife;
	public static string secondChance;
	public static string watchVideo;
	public static string use;
	public static string paused;
	public static string contactingGooglePlay;
	public static string contactingiTunes;
	public static string unableTOConnect;
	public static string noAd;
	public static string noAdInfo;
	public static string reward;
	public static string coinsRewarded;
	public static string nullError;
	public static string emptyError;
	public static string unknownError;
	public static string youWonAwardFor;
	public static string ranking;
	public static string scoreSubmittedTrackYourRankingOnMainMenu;
	public static string errorSubmittingScore;
	public static string error;
	public static string skip;
	public static string cancel;
	public static string replay;
	public static string errorAwardingCoins;
	public static string errorContactingServer;
	public static string noScoresInfo;
	public static string cantContinue;
	public static string notEnoughCoinsToContinue;
	public static string submittingScoreToTournament;
	public static string tryAgain;
	public static string thirdChance;
	public static string refresh;
	public static string you;
	public static string tapTo;
	public static string carNaviInfo;
	public static string tapToContinue;
	public static string holdToDuck;
	public static string tapToJump;
	public static string tutorial1;
	public static string tutorial2;
	public static string tutorial3;
	public static string tutorial4;
	public static string tutorial5;
	public static string tutorial6;
	public static string tutorial7;
	public static string tutorial8;
	public static string tutorial9;
	public static string congratulations;
	public static string oneMoreChanceDescription;
	public static string tutorialReplay;
	public static string levelUp;
	public static string boost;
    public static string obstacles;
    public static string jumps;
    public static string ducks;
    public static string rankUp;
    public static string objective;
    public static string coins;
    /// <summary>
    /// tryString and tryThisVehicleInfo have branches in GetString. trailVehicleAdCompleteInfo is
    /// filled by every setter but has no branch, so it is only readable as a field.
    /// </summary>
    public static string tryString;
    public static string tryThisVehicleInfo;
    public static string trailVehicleInfo;
    public static string trailVehicleAdCompleteInfo;

    /// <summary>
    /// Awake runs before any Start in the scene, so other components can reach instance in their
    /// own Start even though the text inside is filled a frame later.
    /// </summary>
    void Awake()
    {
        instance = this;
    }
 
    /// <summary>
    /// Declared as an IEnumerator so Unity runs it as a coroutine that can pause before filling the
    /// text. During that first frame GetString returns null, not string.Empty, for every key it
    /// maps.
    /// </summary>
    IEnumerator Start()
    {
        yield return null;  //Delays the start call by 1 frame.

        // English has to run first because it writes its strings and sprite index 0 with no check,
        // so running it after a localized setter would undo that language. If English throws, for
        // example on an unassigned logo image, the coroutine stops and none of the later setters
        // run.
        English();
        // At most one of these three matches, since systemLanguage holds a single value, and for
        // any other device language all three leave the English text in place. Example: on a
        // Korean device, Korean replaces every string and shows sprite 2, then Chinese and
        // Japanese do nothing.
        Korean();
        Chinese();
        Japanese();
    }

    /// <summary>
    /// Tests the key against each listed value in turn and returns the static field for the first
    /// match. The result is whatever the last setter wrote, so text read before Start finishes, or
    /// stored by a caller, does not follow a later change.
    /// </summary>
    public string GetString(StaticTextKey s)
	{
		// Adding a text means adding its branch here and assigning its field in each language
		// setter. A key without a branch falls through to the empty result below.
		if (s == StaticTextKey.buy) return buy;
		if (s == StaticTextKey.high) return high;
		if (s == StaticTextKey.score) return score;
		if (s == StaticTextKey.start) return start;
		if (s == StaticTextKey.options) return options;
		if (s == StaticTextKey.sound) return sound;
		if (s == StaticTextKey.tutorial) return tutorial;
		if (s == StaticTextKey.rateus) return rateus;
		if (s == StaticTextKey.contact) return contact;
		if (s == StaticTextKey.buycoins) return buycoins;			
		if (s == StaticTextKey.noads) return noads;
		if (s == StaticTextKey.watchAdForFreeCoins) return watchAdForFreeCoins;
		if (s == StaticTextKey.restore) return restore;
		if (s == StaticTextKey.okay) return okay;
		if (s == StaticTextKey.notEnoughCoins) return notEnoughCoins;
		if (s == StaticTextKey.notEnoughCoinsGetSomeFromShop) return notEnoughCoinsGetSomeFromShop;
		if (s == StaticTextKey.noThanks) return noThanks;			
		if (s == StaticTextKey.global) return global;
		if (s == StaticTextKey.country) return country;
		if (s == StaticTextKey.rank) return rank;
		if (s == StaticTextKey.playerid) return playerid;
		if (s == StaticTextKey.prize) return prize;
		if (s == StaticTextKey.endsIn) return endsIn;
		if (s == StaticTextKey.connectingToTournament) return connectingToTournament;
		if (s == StaticTextKey.connectToInternetToEnterTournament) return connectToInternetToEnterTournament;			
		if (s == StaticTextKey.signInInfo) return signInInfo;
		if (s == StaticTextKey.signIn) return signIn;
		if (s == StaticTextKey.claim) return claim;
		if (s == StaticTextKey.highscore) return highscore;
		if (s == StaticTextKey.extraLife) return extraLife;
		if (s == StaticTextKey.secondChance) return secondChance;
		if (s == StaticTextKey.watchVideo) return watchVideo;
		if (s == StaticTextKey.use) return use;			
		if (s == StaticTextKey.paused) return paused;
		if (s == StaticTextKey.thirdChance) return thirdChance;
		if (s == StaticTextKey.refresh) return refresh;
		if (s == StaticTextKey.tapTo) return tapTo;
		if (s == StaticTextKey.carNaviInfo) return carNaviInfo;
		if (s == StaticTextKey.tapToContinue) return tapToContinue;			
		if (s == StaticTextKey.holdToDuck) return holdToDuck;
		if (s == StaticTextKey.tapToJump) return tapToJump;
		if (s == StaticTextKey.tutorial1) return tutorial1;
		if (s == StaticTextKey.tutorial2) return tutorial2;
		if (s == StaticTextKey.tutorial3) return tutorial3;
		if (s == StaticTextKey.tutorial4) return tutorial4;
		if (s == StaticTextKey.tutorial5) return tutorial5;			
		if (s == StaticTextKey.tutorial6) return tutorial6;
		if (s == StaticTextKey.tutorial7) return tutorial7;
		if (s == StaticTextKey.tutorial8) return tutorial8;
		if (s == StaticTextKey.tutorial9) return tutorial9;
		if (s == StaticTextKey.skip) return skip;
		if (s == StaticTextKey.replay) return replay;
		if (s == StaticTextKey.cancel) return cancel;			
		if (s == StaticTextKey.tutorialReplay) return tutorialReplay;
		if (s == StaticTextKey.levelUp) return levelUp;
		if (s == StaticTextKey.boost) return boost;
        if (s == StaticTextKey.rankUp) return rankUp;
        if (s == StaticTextKey.tryString) return tryString;
        if (s == StaticTextKey.tryThisVehicleInfo) return tryThisVehicleInfo;

        // Reached for any key with no branch above, which includes texts whose fields exist in
        // this class but are not listed, such as reward, error or coins. Those are available only
        // by reading the static fields.
        return string.Empty;
	}

    /// <summary>
    /// Sets the default text and logo index 0. It has no language check, so calling it again at any
    /// point puts every field it assigns back to English.
    /// </summary>
    public void English()
    {
        // The sprites are set before any text, so an unassigned image or an empty logosSprites
        // array throws here and leaves every string null.
        logoImg.sprite = logosSprites[0];
        logoImgConnecting1.sprite = logosSprites[0];
        logoImgConnecting2.sprite = logosSprites[0];

        buy = "BUY";
		high = "HIGH";
		score = "SCORE";
		start = "START";
		options = "OPTIONS";
		sound = "SOUND";
		tutorial = "TUTORIAL";
		rateus = "RATE US";
		contact = "CONTACT";
		buycoins = "BUY COINS";
		noads = "NO ADS";
		watchAdForFreeCoins = "Watch Ad For Free Coins";
		restore = "RESTORE";
		okay = "Okay";
		notEnoughCoins = "Not Enough Coins";
		notEnoughCoinsGetSomeFromShop = "Not Enough Coins. Buy Some From Shop";
		noThanks = "No Thanks";			
		global = "GLOBAL";
		country = "COUNTRY";
		rank = "RANK";
		playerid = "PLAYER";
		prize = "PRIZE";
		endsIn = "ENDS IN";
		connectingToTournament = "Connecting To Tournament...";
		connectToInternetToEnterTournament = "Connect To Internet To Enter Tournament";			
		signInInfo = "Sign In To Enter Tournament";
		signIn = "SIGN IN";
		claim = "CLAIM";
		highscore = "HIGHSCORE";
		extraLife = "EXTRA LIFE";
		secondChance = "SECOND CHANCE";
		watchVideo = "WATCH VIDEO";
		use = "USE";			
		paused = "PAUSED";
		contactingGooglePlay = "Contacting Google Play";
		contactingiTunes = "Contacting iTunes";
		unableTOConnect = "Unable To Connect. Try Again Later";
		noAd = "No AD";
		noAdInfo = "No Ads Available, Please Try Again Later";			
		reward = "REWARD";
		coinsRewarded = "COINS REWARDED";
		// The \n\n inside these error texts puts the advice in a second paragraph under the
		// headline, and the Korean, Chinese and Japanese versions keep the same two-part layout.
		nullError = "Some parameters could not be sent. \n\nPlease try restarting the game and trying again, or contact Support if it persists.";
		emptyError = "Empty response from Server. \n\nPlease try restarting the game and trying again, or contact Support if it persists.";
		unknownError = "An Unknown Error was encountered. \n\nPlease try restarting the game and trying again, or contact Support if it persists.";			
		youWonAwardFor = "You Won an Award For";
		ranking = "Ranking";
		scoreSubmittedTrackYourRankingOnMainMenu = "Score Submitted!\n\nTrack Your Ranking On the Main Menu";
		errorSubmittingScore = "Error Submitting Score\n\nCheck your Internet connection Or Contact Support";
		error = "ERROR";			
		errorContactingServer = "An error occured in contact server. Please check your internet connection and try again, or contact support with your user id";
		errorAwardingCoins = "There was an error from the server in awarding you coins. Please contact support with your user id";
		noScoresInfo = "No Scores Available.\n\nBe The First One On The Leaderboard";
		cantContinue = "Can't Continue";			
		notEnoughCoinsToContinue = "You Don't Have Enough Coins To Continue";
		submittingScoreToTournament = "Submitting score to online tournaments...";
		// Go by the values here, not the names. tryAgain holds the game-over title and thirdChance
		// holds the final-chance title, and the localized setters give them the same meaning.
		tryAgain = "Game Over";
		thirdChance = "Final Chance";
		refresh = "REFRESH";			
		you = "YOU";
		tapTo = "TAP TO";
		carNaviInfo = "TAP LEFT / RIGHT BUTTONS TO BUY NEW MOTORS";
		tapToContinue = "TAP TO CONTINUE";			
		holdToDuck = "PRESS AND HOLD TO DUCK";
		tapToJump = "TAP TO JUMP";
		// tutorial1 through tutorial9 run from the welcome text to the closing message, and each
		// has its own branch in GetString.
		tutorial1 = "Welcome to the endless terrain!\n\nIt's a vast and dangerous place, so let's prepare for the journey ahead.";
		tutorial2 = "Tap on right half of the screen to jump over obstacles";
		tutorial3 = "Press and hold on left half of the screen to duck";
		tutorial4 = "Warning sign! There must be danger ahead!";			
		tutorial5 = "Warning indicates dangerous dynamic platforms ahead!";
		tutorial6 = "Collect coins and exchange them for new motors";
		tutorial7 = "Long tunnel ahead!\nKeep ducking till you cross it!";
		tutorial8 = "Score and speed of motor increases as you pass obstacles and Level Up!";
		tutorial9 = "Okay, that's it for now. I think you are ready to race!\n\nPost your Highscore online and win free coins by competing in the Global & Country Rankings.";			
		congratulations = "Congratulations!";
		oneMoreChanceDescription = "You get one more chance! Get Ready!";
		tutorialReplay = "Are you sure you want to replay this tutorial?";			
		skip = "Skip";
		replay = "Replay";
		cancel = "Cancel";
        levelUp = "Level Up";
        boost = "Boost";
        obstacles = "Obstacles";
        jumps = "Jumps";
        ducks = "Ducks";
        rankUp = "Rank Up";
        objective = "Objective";
        coins = "Coins";
        tryString = "TRY";
        tryThisVehicleInfo = "Try a random Motor for free after a video ad!";
        trailVehicleAdCompleteInfo = "You received a Free trial ride!";
	}

    /// <summary>
    /// Replaces the English values and logo with Korean ones, using sprite index 2, when the device
    /// language is Korean. On any other device it changes nothing.
    /// </summary>
    public void Korean()
    {
        // Application.systemLanguage reports the operating system's language, so nothing in this
        // class lets the player pick this text from inside the game.
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            logoImg.sprite = logosSprites[2];
            logoImgConnecting1.sprite = logosSprites[2];
            logoImgConnecting2.sprite = logosSprites[2];

            buy = "구매";
            high = "최고";
            score = "점수";
            start = "출발";
            options = "옵션";
            sound = "소리";
            tutorial = "튜토리얼";
            rateus = "평가하기";
            contact = "문의";
            buycoins = "코인 구매";
            noads = "광고 제거";
            watchAdForFreeCoins = "광고 보고 무료 코인 얻기";
            restore = "복구";
            okay = "예";
            notEnoughCoins = "코인이 부족합니다";
            notEnoughCoinsGetSomeFromShop = "코인이 부족합니다, 상점에서 구매하세요";
            noThanks = "아니오";
            global = "세계";
            country = "국가";
            rank = "랭킹";
            playerid = "플레이어";
            prize = "상";
            endsIn = "종료";
            connectingToTournament = "토너먼트에 연결 중";
            connectToInternetToEnterTournament = "토너먼트에 참가하려면 인터넷에 연결하세요";
            signInInfo = "토너먼트에 참가하려면 로그인하세요";
            signIn = "로그인";
            claim = "요구사항";
            highscore = "하이스코어";
            extraLife = "추가 기회";
            secondChance = "두 번째 기회";
            watchVideo = "비디오 보기";
            use = "재생";
            paused = "일시 정지";
            contactingGooglePlay = "구글플레이에 접속 중";
            contactingiTunes = "아이튠즈에 접속 중";
            unableTOConnect = "연결할 수 없습니다. 나중에 다시 시도해주세요";
            noAd = "광고 제거";
            noAdInfo = "광고가 없습니다, 나중에 다시 시도해주세요";
            reward = "보상";
            coinsRewarded = "코인 보상";
            nullError = "일부 매개 변수는 전송할 수 없습니다. \n\n게임을 다시 시작하여 재시도하거나 문제가 해결되지 않을 시 지원팀에 문의해주세요.";
            emptyError = "서버에서 응답이 없습니다. \n\n게임을 다시 시작하여 재시도하거나 문제가 해결되지 않을 시 지원팀에 문의해주세요.";
            unknownError = "알 수 없는 오류가 발생했습니다. \n\n게임을 다시 시작하여 재시도하거나 문제가 해결되지 않을 시 지원팀에 문의해주세요.";
            // The English value is a lead-in that comes before the award. The Korean value here,
            // and the Japanese one later, read as endings that follow the award name, so text
            // built around youWonAwardFor needs a different word order for these languages.
            youWonAwardFor = "에서 우승했습니다";
            ranking = "랭킹";
            scoreSubmittedTrackYourRankingOnMainMenu = "점수를 전송했습니다!\n\n기본 메뉴에서 랭킹을 확인하세요";
            errorSubmittingScore = "점수를 전송하는 동안 오류가 발생했습니다\n\n인터넷 연결을 확인하거나 지원팀에 문의해주세요 ";
            error = "오류";
            errorContactingServer = "서버 접속에 오류가 발생했습니다. 인터넷 접속을 확인하여 재시도하거나, 사용자 ID로 지원팀에 문의해주세요";
            errorAwardingCoins = "코인을 보상하는 중에 서버에서 오류가 발생했습니다. 사용자 ID로 지원팀에 문의해주세요 ";
            noScoresInfo = "유효한 점수가 없습니다.\n\n리더보드의 첫 번째 이용자입니다";
            cantContinue = "계속할 수 없습니다";
            notEnoughCoinsToContinue = "계속하기엔 코인이 부족합니다";
            submittingScoreToTournament = "온라인 토너먼트에 점수를 전송합니다...";
            tryAgain = "게임 종료";
            thirdChance = "마지막 기회";
            refresh = "재도전";
            you = "사용자";
            tapTo = "탭하여";
            carNaviInfo = "왼쪽 / 오른쪽을 탭하여 새 자동차를 구매하세요";
            tapToContinue = "탭하여 계속하세요";
            holdToDuck = "길게 눌러 피하세요";
            tapToJump = "탭하여 점프하세요";
            tutorial1 = "끝없는 지형에 오신 것을 환영합니다!\n\n광활하고 위험한 곳이니, 가야 할 여정을 준비해봅시다.";
            tutorial2 = "화면의 오른쪽 절반을 탭하여 장애물을 뛰어넘으세요";
            tutorial3 = "화면의 왼쪽 절반을 길게 눌러 피하세요";
            tutorial4 = "경고 표시! 앞에 위험물이 있습니다!";
            tutorial5 = "위험한 움직이는 플랫폼을 미리 경고해줍니다!";
            tutorial6 = "코인을 모아 새 자동차로 교환하세요";
            tutorial7 = "앞에 긴 터널이 있습니다!\n통과할 때까지 계속 피하세요!";
            tutorial8 = "장애물을 지나 레벨업하면 자동차의 점수와 속도가 증가합니다!";
            tutorial9 = "좋아요, 일단은 여기까지입니다. 레이스할 준비가 된 것 같아요!\n\n세계 및 국가 랭킹에 참가하여 온라인에 하이스코어를 올리고 무료 코인을 획득하세요.";
            congratulations = "축하합니다!";
            oneMoreChanceDescription = "기회가 한 번 더 있습니다! 준비하세요!";
            tutorialReplay = "튜토리얼을 다시 보시겠습니까?";
            skip = "건너뛰기";
            replay = "다시 보기";
            cancel = "취소";
            levelUp = "레벨업";
            boost = "부스트";
            obstacles = "장애물";
            jumps = "점프";
            ducks = "피하기";
            rankUp = "랭크업";
            objective = "목표";
            coins = "코인";
            tryString = "시도하기";
            tryThisVehicleInfo = "비디오 광고 후 무작위로 무료로 사용해보십시오!";
            trailVehicleAdCompleteInfo = "무료 시승을 획득했습니다!";
        }
    }

    /// <summary>
    /// Uses logo index 1 and otherwise works like Korean: it overwrites the English fields when the
    /// check passes and does nothing when it fails.
    /// </summary>
    public void Chinese()
    {
        // Both ChineseSimplified and the general Chinese value select this simplified-character
        // text. Any other Chinese setting, such as ChineseTraditional, keeps English.
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.Chinese)
        {
            logoImg.sprite = logosSprites[1];
            logoImgConnecting1.sprite = logosSprites[1];
            logoImgConnecting2.sprite = logosSprites[1];

            buy = "购买";
            high = "高";
            score = "得分";
            start = "开始";
            options = "选项";
            sound = "声音";
            tutorial = "教程";
            rateus = "给我们打分";
            contact = "联系方式";
            buycoins = "购买金币";
            noads = "无广告";
            watchAdForFreeCoins = "观看广告获得免费金币";
            restore = "恢复";
            okay = "好的";
            notEnoughCoins = "没有足够的金币";
            notEnoughCoinsGetSomeFromShop = "没有足够的金币。请在商店中购买";
            noThanks = "不，谢谢";
            global = "全球";
            country = "国家";
            rank = "排名";
            playerid = "玩家";
            prize = "奖金";
            endsIn = "结果";
            connectingToTournament = "连接比赛...";
            connectToInternetToEnterTournament = "连接互联网以进入比赛";
            signInInfo = "登录以进入比赛";
            signIn = "登录";
            claim = "声明";
            highscore = "高分";
            extraLife = "复活";
            secondChance = "第二次机会";
            watchVideo = "观看视频";
            use = "使用";
            paused = "暂停";
            contactingGooglePlay = "联系 Google Play";
            contactingiTunes = "联系 iTunes";
            unableTOConnect = "无法连接。请稍后重试";
            noAd = "无广告";
            noAdInfo = "没有可用广告，请稍后重试";
            reward = "奖励";
            coinsRewarded = "奖励金币";
            nullError = "部分参数无法发送。 \n\n请尝试重新启动游戏并重试，如果仍有问题，请联系技术支持人员。";
            emptyError = "来自服务器的空响应。\n\n请尝试重新启动游戏并重试，如果仍有问题，请联系技术支持人员。";
            unknownError = "发生未知错误。 \n\n请尝试重新启动游戏并重试，如果仍有问题，请联系技术支持人员。";
            youWonAwardFor = "您赢得了以下奖项";
            ranking = "排名";
            scoreSubmittedTrackYourRankingOnMainMenu = "分数已提交!\n\n在主菜单中跟踪您的排名";
            errorSubmittingScore = "提交分数出错\n\n检查您的互联网连接或联系技术支持人员";
            error = "错误";
            errorContactingServer = "联系服务器时出错。请检查您的互联网连接并重试，或联系技术支持人员并说明您的用户ID ";
            errorAwardingCoins = "为您发放奖励金币时服务器出错。请联系技术支持人员并说明您的用户ID。";
            noScoresInfo = "没有可用分数。\n\n成为排行榜上的第一名";
            cantContinue = "无法继续";
            notEnoughCoinsToContinue = "您没有足够的金币，无法继续";
            submittingScoreToTournament = "向在线比赛提交分数...";
            tryAgain = "游戏结束";
            thirdChance = "最后一次机会";
            refresh = "更新";
            you = "您";
            tapTo = "点击";
            carNaviInfo = "点击左/右购买新摩托车";
            tapToContinue = "点击继续";
            holdToDuck = "按住躲避";
            tapToJump = "点击跳起";
            tutorial1 = "欢迎来到无限地形!\n\n这是一个宽阔且危险的地方，因此请为前方的行程做好准备。";
            tutorial2 = "点击屏幕的右半边以跳过障碍";
            tutorial3 = "按住屏幕的左半边以躲避";
            tutorial4 = "警告标识!前面一定有危险!";
            tutorial5 = "警告表明前方有危险的动态平台!";
            tutorial6 = "收集金币并用其购买新车辆";
            tutorial7 = "前方有长隧道!\n继续躲避直至您绕过它!";
            tutorial8 = "由于您通过障碍并升级，摩托车的分数和速度增加!";
            tutorial9 = "好的，就是现在。我想您现在准备好参加比赛!\n\n在线发布您的高分，竞争全球和各国排行榜排名以赢得免费金币。";
            congratulations = "祝贺";
            oneMoreChanceDescription = "你还有一次机会。 做好准备！";
            skip = "跳过";
            replay = "重播";
            cancel = "取消";
            tutorialReplay = "您确定要重播本教程吗？";
            levelUp = "升级";
            boost = "促进";
            obstacles = "障碍";
            jumps = "跳跃";
            ducks = "蹲伏";
            rankUp = "升级";
            objective = "目的";
            coins = "硬币";
            tryString = "试驾";
            tryThisVehicleInfo = "视频广告后免费试用随机广告！";
            trailVehicleAdCompleteInfo = "您得到了一个免费试驾机会！";
        }
    }

    /// <summary>
    /// The last setter that Start calls, using logo index 3. On a Japanese device it assigns each
    /// field that English assigns, so no English text is left over.
    /// </summary>
    public void Japanese()
    {
        // Each setter makes its own language check instead of Start making it, so any setter can
        // be called directly and still leaves a non-matching device in English.
        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            logoImg.sprite = logosSprites[3];
            logoImgConnecting1.sprite = logosSprites[3];
            logoImgConnecting2.sprite = logosSprites[3];

            buy = "購入する";
            high = "ハイ";
            score = "スコア";
            start = "ゲームを始める";
            options = "オプション";
            sound = "サウンド";
            tutorial = "チュートリアル";
            rateus = "評価する";
            contact = "お問い合わせ";
            buycoins = "コインを購入する";
            noads = "広告なし";
            watchAdForFreeCoins = "広告を見て無料コインを得る";
            restore = "元に戻す";
            okay = "決定";
            notEnoughCoins = "コインが足りません。";
            notEnoughCoinsGetSomeFromShop = "コインが足りません。ショップで購入してください。";
            noThanks = "いいえ、結構です。";
            global = "世界";
            country = "国内";
            rank = "ランク";
            playerid = "プレイヤー";
            prize = "賞金";
            endsIn = "位になる";
            connectingToTournament = "トーナメントに参加する";
            connectToInternetToEnterTournament = "ネットに繋いでオンライントーナメントに参加する";
            signInInfo = "サインインしてオンライントーナメントに参加する";
            signIn = "サインイン";
            claim = "勝ち取る";
            highscore = "ハイスコア";
            extraLife = "ライフを追加する";
            secondChance = "二度目のチャンス";
            watchVideo = "ビデオを視る";
            use = "使う";
            paused = "一時停止中";
            contactingGooglePlay = "Google Playにアクセスする";
            contactingiTunes = " iTunesにアクセスする";
            unableTOConnect = "アクセスできません。後でもう一度やり直してください。";
            noAd = "広告なし";
            noAdInfo = "表示できる広告なし。後でもう一度やり直してください。";
            reward = "賞金";
            coinsRewarded = "賞金のコイン";
            nullError = "一部パラメーターを送信できませんした。\n\n ゲームを再起動させるか、同じ状態が続くようでしたらサポートセンターにご連絡ください。";
            emptyError = "サーバーにアクセスできません。\n\n ゲームを再起動させるか、同じ状態が続くようでしたらサポートセンターにご連絡ください。";
            unknownError = "不明なエラーが発生しました。\n\n ゲームを再起動させるか、同じ状態が続くようでしたらサポートセンターにご連絡ください。";
            youWonAwardFor = "を獲得しました。";
            ranking = "ランキング";
            scoreSubmittedTrackYourRankingOnMainMenu = "点数が送信されました！\n\n ランキングをメインメニューで確認する";
            errorSubmittingScore = "スコア送信時にエラーが発生しました。\n\n インターネット接続状況を確認するかサポートセンターに連絡してください。";
            error = "エラー";
            errorContactingServer = "連絡サーバー内でエラーが発生しました。インターネット接続状況を確認してもう一度やり直すか、ユーザＩＤを用意してサポートセンターに連絡してください。";
            errorAwardingCoins = "コインの取得中にサーバーでエラーが発生しました。ユーザＩＤを用意してサポートセンターに連絡してください。";
            noScoresInfo = "まだスコアがありません。\n\n スコアボードに乗る最初の人になりましょう。";
            cantContinue = "続けられません";
            notEnoughCoinsToContinue = "続けるためのコインが不足しています。";
            submittingScoreToTournament = "オンライントーナンメントに点数を送信する";
            tryAgain = "ゲームオーバー";
            thirdChance = "最後のチャンス";
            refresh = "リフレッシュする";
            you = "あなた";
            tapTo = "タップして";
            carNaviInfo = "左／右をタップして新しいモーターを購入";
            tapToContinue = "続けるにはタップ";
            holdToDuck = "押しっぱなしにして回避";
            tapToJump = "タップしてジャンプ";
            tutorial1 = "果てしのない区域へようこそ!\u3000\n\n 広大で危険な場所なので旅に出る準備をしましょう。";
            tutorial2 = "画面の右半分をタップして障害物を飛び越えてください。";
            tutorial3 = "画面の左半分を押しっぱなしにして、回避してください。";
            tutorial4 = "警告標識です！この先危険です！";
            tutorial5 = "この先危険なダイナミックプラットがあることを示しています!";
            tutorial6 = "新しいモーターに交換するためにコインを集めてください。";
            tutorial7 = "この先長いトンネルです!\n 通り過ぎるまで避け続けてください!";
            tutorial8 = "障害物を過ぎるとモーターの速度計とスコアが上がりレベルアップします。";
            tutorial9 = "オーケー,ここまでにしましょう。レースの準備はできているでしょうからね！\n\n 海外と国内ランキングに参加してハイスコアを投稿すると無料でコインを受け取ることができます";
            congratulations = "おめでとうございます!";
            oneMoreChanceDescription = "もう一度チャンスが巡ってきました!準備を!";
            tutorialReplay = "本当にチュートリアルをリプレイしますか?";
            skip = "スキップ";
            replay = "リプレイ";
            cancel = "キャンセル";
            levelUp = "レベルアップ";
            boost = "ブースト";
            obstacles = "障害物";
            jumps = "ジャンプ";
            ducks = "回避";
            rankUp = "ランクアップ";
            objective = "目標";
            coins = "コイン";
            tryString = "試してみる";
            tryThisVehicleInfo = "動画広告を見て無料でこのモータを試す";
            trailVehicleAdCompleteInfo = "無料走行券を手に入れました!";
        }
    }

    public void Russian()
    {
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
        }
    }
}

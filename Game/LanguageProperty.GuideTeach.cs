public partial class LanguageProperty
{
    /// <summary>
    /// Takes no arguments and returns nothing; its whole effect is the run of AddLanguageProperty
    /// calls below, each passing a string key and then four texts. In every row the four texts are,
    /// by script and wording, Simplified Chinese, Japanese, Korean and Traditional Chinese, in that
    /// order, so a new row has to keep that argument order. No key is passed twice within this
    /// method, and no call reads anything an earlier call produced, so rows can be added or moved
    /// without affecting the others here.
    /// </summary>
    public void AddGuideTeachProperty()
    {
        // Keys in this part have the form GuideTeach_<group>_<step>. The group number ties the
        // rows to one guide scene and the step counts up from 0, so GuideTeach_1000_0 through
        // GuideTeach_1000_10 are eleven lines of the same scene, registered in step order.
        AddLanguageProperty("GuideTeach_1000_0", "当你凝视着深渊的时候", "深淵を覗き込むとき", "당신이 어비스를 바라볼 때", "當你凝視著深淵的時候");
        // Steps 0, 2 and 4 carry identical Chinese and Japanese texts, as do steps 1, 3 and 5. The
        // Korean text for steps 1, 3 and 5 ends differently each time (바라보며, 바라보고, 바라봅니다), so
        // these keys cannot be collapsed into one without changing the Korean output.
        AddLanguageProperty("GuideTeach_1000_1", "深渊也在凝视着你", "深淵もまたあなたを覗き込んでいる…", "어비스 또한 당신을 바라보며", "深淵也在凝視著你");
        AddLanguageProperty("GuideTeach_1000_2", "当你凝视着深渊的时候", "深淵を覗き込むとき", "당신이 어비스를 바라볼 때", "當你凝視著深淵的時候");
        AddLanguageProperty("GuideTeach_1000_3", "深渊也在凝视着你", "深淵もまたあなたを覗き込んでいる…", "어비스 또한 당신을 바라보고", "深淵也在凝視著你");
        AddLanguageProperty("GuideTeach_1000_4", "当你凝视着深渊的时候", "深淵を覗き込むとき", "당신이 어비스를 바라볼 때", "當你凝視著深淵的時候");
        AddLanguageProperty("GuideTeach_1000_5", "深渊也在凝视着你", "深淵もまたあなたを覗き込んでいる…", "어비스 또한 당신을 바라봅니다", "深淵也在凝視著你");
        // From this step on, the Japanese text is not a line-for-line rendering of the Chinese
        // one: here the Chinese reads 'if…' while the Japanese is an exclamation. Each column
        // therefore has to be edited on its own terms rather than derived from another column.
        AddLanguageProperty("GuideTeach_1000_6", "如果……", "はぁっ、はぁ……", "만약......", "如果……");
        AddLanguageProperty("GuideTeach_1000_7", "如果这就是幸运的话……", "これが運というのなら…", "만약 이런게 행운이라면.....", "如果這就是幸運的話……");
        AddLanguageProperty("GuideTeach_1000_8", "我宁愿不要……", "私は…", "저는 차라리 받지 않겠어요.....", "我寧願不要……");
        AddLanguageProperty("GuideTeach_1000_9", "再见了……", "いらない…", "안녕히 계세요.....", "再見了……");
        // The Simplified Chinese text uses 指挥官 while the Traditional Chinese text uses 司令官 for the
        // same form of address. That pairing recurs through the method, so a text search for one
        // term in one column will not find the matching row in the other.
        AddLanguageProperty("GuideTeach_1000_10", "指挥官……", "司令、さようなら……", "지휘관님......", "司令官……");

        //GuideTeach_1001_X 认证完毕，欢迎使用战术神经网络
        AddLanguageProperty("GuideTeach_1001_0", "认证完毕，欢迎使用战术神经网络", "認証完了", "인증 완료, 전술 신경망을 이용할수 있습니다.", "認證完畢，歡迎使用戰術神經網路");

        //GuideTeach_1002_X 宿主意识上浮至节点链路层
        AddLanguageProperty("GuideTeach_1002_0", "宿主意识上浮至节点链路层", "戦術ニューラルネットワークに接続開始", "전술 시스템 업데이트 완료,연결합니다!", "宿主意識上浮至節點鏈路層");

        //GuideTeach_1003_X 搜索到目标节点信号源...
        AddLanguageProperty("GuideTeach_1003_0", "搜索到目标节点信号源...", "ネットワーク同期中…………", "목표물의 노드 리소스 확인 중……", "搜索到目標節點信號源...");

        //GuideTeach_1004_X 视觉信号启动
        AddLanguageProperty("GuideTeach_1004_0", "视觉信号启动", "視覚シグナルを起動", "시각 신호 동기화", "視覺信號啟動");

        //GuideTeach_1005_X 指挥官！瓦良格报道！开始确认作战简讯……
        AddLanguageProperty("GuideTeach_1005_0", "指挥官！瓦良格报道！开始确认作战简讯……", "あ、司令官！　わたし、ヴァリヤークから作戦詳細について報告します", "지휘관님! 바략입니다! 전투 정보를 보고드립니다!", "司令官！瓦良格報導！開始確認作戰簡訊……");
        // Group 1005 runs from step 0 to step 4. Step 0 sits under the group comment and steps 1
        // to 4 follow with no comment of their own, which is how most multi-step groups in this
        // method are laid out.
        AddLanguageProperty("GuideTeach_1005_1", "作战目标正逃往塔兰托海域", "現在、ターゲットはターラント海域へ撤退しています", "전투 목표물이 타란토 해역으로 도주 중입니다.", "作戰目標正逃往塔蘭托海域");
        AddLanguageProperty("GuideTeach_1005_2", "我们将与联合舰队主力汇合，参与围剿作战", "わたしたちはこれより連合艦隊と合流し、殲滅作戦に参加するところです", "연합 함대 주력과 합류해 포위 전투에 참여해야 합니다!", "我們將與聯合艦隊主力匯合，參與圍剿作戰");
        // In-game names appear in each script's own spelling, for example 瓦良格 in Chinese, ヴァリヤーク
        // in Japanese and 바략 in Korean. Renaming a character means changing all four texts in
        // every row that mentions the name, because each row repeats its own literal.
        AddLanguageProperty("GuideTeach_1005_3", "瓦良格，维内托已到达预定位置，等待汇合", "ヴァリヤーク。先行したヴェネトは指定ポイントに到着して待ってるわよ", "바략, 베네토는 이미 위치에 도착했습니다. 합류를 기다리겠습니다.", "瓦良格，維內托已到達預定位置，等待匯合");
        AddLanguageProperty("GuideTeach_1005_4", "收到，已移交战场控制，可以出发了，指挥官", "だそうです。いつでも出発できますよ、司令官！", "수신, 이미 전술 제어권을 넘겼으니 출발할 수 있어요. 지휘관님", "收到，已移交戰場控制，可以出發了，司令官");

        //GuideTeach_1101_X 极速航行模式启动~
        AddLanguageProperty("GuideTeach_1101_0", "极速航行模式启动~", "エネルギー満タン！ 　最速航行モード起動しますー！", "스피드 항해 모드 가동", "極速航行模式啟動~");
        // This is step 1 of group 1101. The comment above the group quotes only the Chinese text
        // of step 0, as the other GuideTeach comments in this method do, so later steps can only
        // be found by their key or their text.
        AddLanguageProperty("GuideTeach_1101_1", "控制方面就拜托指挥官了", "じゃあ司令官。コントロールのほうはお願いしますね！", "함대의 제어는 지휘관님에게 맡기겠습니다.", "控制方面就拜託司令官了");

        //GuideTeach_1102_X 指挥官只需要用摇杆控制转向就行了
        AddLanguageProperty("GuideTeach_1102_0", "指挥官只需要用摇杆控制转向就行了", "司令官は、バーチャル操舵輪で方向をコントロールしてください", "지휘관님, 방향키로 방향을 조종하면 됩니다.", "司令官只需要用搖杆控制轉向就行了");

        //GuideTeach_1103_X  需要切换阵型了
        AddLanguageProperty("GuideTeach_1103_0", "需要切换阵型了", "オ！　陣形を切り替えないといけませんね", "진형을 변경해야 합니다.", "需要切換陣型了");

        //GuideTeach_1104_X 跟随引导，滑动屏幕试试
        AddLanguageProperty("GuideTeach_1104_0", "跟随引导，滑动屏幕试试", "画面の指示に従ってスワイプしてみてください", "안내에 따라 화면을 움직여 보세요.", "跟隨引導，滑動螢幕試試");

        //GuideTeach_1105_X  这个阵型会降低航速
        AddLanguageProperty("GuideTeach_1105_0", "这个阵型会降低航速", "この陣形だと速力が落ちるようです", "이 진형은 항해 속도를 떨어트립니다.", "這個陣型會降低航速");

        //GuideTeach_1106_X 接下来切换回单纵阵吧
        AddLanguageProperty("GuideTeach_1106_0", "接下来切换回单纵阵吧", "ここは単縦陣に切り換えましょう", "1열 종대 진형으로 변경해 보십시오.", "接下來切換回單縱陣吧");

        //GuideTeach_1107_X  时间紧迫，加速吧
        AddLanguageProperty("GuideTeach_1107_0", "时间紧迫，加速吧", "残り時間が少ないですね。加速して急ぎましょう！", "시간이 많지 않아요,속도를 높이세요", "時間緊迫，加速吧");

        //GuideTeach_1108_X  指挥官！少尉维内托报道
        AddLanguageProperty("GuideTeach_1108_0", "指挥官！少尉维内托报道", "はじめまして司令官。ヴェネトです。", "처음 뵙겠습니다 지휘관님!베네토 소위입니다.", "司令官！少尉維內托報導");
        // Group 1108 spans steps 0 to 5 with no gap in the numbering, which makes it the longest
        // GuideTeach group after 1000. Nothing in this method checks numbering or count, so a gap
        // or a reordering would only show up where these keys are looked up.
        AddLanguageProperty("GuideTeach_1108_1", "接收到新的作战指令……", "どうやら新たな作戦指示が来たみたいですね", "새로운 전투지령을 받았습니다.", "接收到新的作戰指令……");
        AddLanguageProperty("GuideTeach_1108_2", "未汇合的舰队，优先前往马塔潘角以南海域", "まだ合流していない艦隊は、至急マタパン岬の南海域にむかえとのこと", "미합류 함대가 마타판 곶 이남해역으로 향하고 있습니다.", "未匯合的艦隊，優先前往馬塔潘角以南海域");
        AddLanguageProperty("GuideTeach_1108_3", "这个路线的话，可以顺道回基地补给", "このルートなら、ついでに基地にもどって補給できそうね", "이 항로라면 기지에 돌아가 보급할 수 있을 거예요.", "這個路線的話，可以順道回基地補給");
        AddLanguageProperty("GuideTeach_1108_4", "那么，出发吧", "オケイ！　では、あらためて出発！", "그럼 다시 출발해요!", "那麼，出發吧");
        AddLanguageProperty("GuideTeach_1108_5", "维内托加入队伍", "ヴェネトは加入しましたよ。", "베네토 부대 합류", "維內託加入隊伍");

        //GuideTeach_1203_X  主炮准备完毕,可以攻击了，指挥官
        AddLanguageProperty("GuideTeach_1203_0", "主炮准备完毕,可以攻击了，指挥官", "主砲準備完了！　いつでも発射できますよ、司令官", "주포 준비 완료, 공격할 수 있어요. 지휘관님.", "主炮準備完畢,可以攻擊了，司令官");

        //GuideTeach_1204_X 确实命中！追加一击！～fire！给我打！
        AddLanguageProperty("GuideTeach_1204_0", "确实命中！追加一击！～fire！给我打！", "ウラー！命中しましたよ！この調子でじゃんじゃん行きましょう！", "빙고! 명중했어요! 이렇게 계속 공격하세요!", "確實命中！追加一擊！～fire！給我打！");

        //GuideTeach_1205_X 是，指挥官有什么指示？
        AddLanguageProperty("GuideTeach_1205_0", "是，指挥官有什么指示？", "はい、司令官。作戦指示ですか？", "네, 지휘관님 지시를 내리시겠습니까?", "是，司令官有什麼指示？");
        AddLanguageProperty("GuideTeach_1205_1", "新到任的支援成员吗？", "なるほど。新メンバーですか", "새로 부임한 지원 대원이요?", "新到任的支援成員嗎？");
        AddLanguageProperty("GuideTeach_1205_2", "好的，这就返回基地编组新成员", "では今から基地に戻って、艦隊を編成しましょう", "알겠습니다. 그럼 기지로 돌아가 부대를 편성해 볼께요.", "好的，這就返回基地編組新成員");

        //GuideTeach_1301_X 指挥官，将新人加入作战编队吧
        AddLanguageProperty("GuideTeach_1301_0", "指挥官，将新人加入作战编队吧", "司令官、新人さんを作戦艦隊に加えてあげてください！", "지휘관님, 새 대원을 전투편대로 배치하세요.", "司令官，將新人加入作戰編隊吧");

        //GuideTeach_1303_X  好的，舰队战力更强了
        AddLanguageProperty("GuideTeach_1303_0", "好的，舰队战力更强了", "ハラショー！　艦隊の戦力がさらに上昇しましたね", "좋아요. 함대 전투력이 더욱 강해졌어요.", "好的，艦隊戰力更強了");

        //GuideTeach_1401_X 怎……怎么回事
        AddLanguageProperty("GuideTeach_1401_0", "怎……怎么回事", "ど……どういうこと？", "어....어떻게 된 거지?", "怎……怎麼回事");
        // The Japanese texts use アビソール where the Chinese says 感染体 and the Korean says 감염체. A
        // terminology change must therefore be made per language rather than by substituting one
        // term across all columns.
        AddLanguageProperty("GuideTeach_1401_1", "侦测到大批感染体正经过基地控制海域！", "領海に大群のアビソールを探知したわ！", "대량의 감염체가 기지 통제 해역을 지나가고 있어요!", "偵測到大批感染體正經過基地控制海域！");
        AddLanguageProperty("GuideTeach_1401_2", "应该是塔兰托敌军的支援，可以尝试拦截", "敵軍の応援だと思われます。食い止めます？", "타란토 적군의 지원 부대인 것 같아요. 그들을 막을 수 있을 거예요.", "應該是塔蘭托敵軍的支援，可以嘗試攔截");
        AddLanguageProperty("GuideTeach_1401_3", "那就出发吧～～", "そう、わかったわ。では出発しましょう", "그럼 출발~~~!", "那就出發吧～～");

        //GuideTeach_1404_X 作战地图已标记出作战进入点
        AddLanguageProperty("GuideTeach_1404_0", "作战地图已标记出作战进入点", "作戦の開始ポイントは地図上に表示されます", "전투 지도에 전투 진입지점이 표시돼 있어요.", "作戰地圖已標記出作戰進入點");

        //GuideTeach_1405_X 这些提示能帮助执行任务
        AddLanguageProperty("GuideTeach_1405_0", "这些提示能帮助执行任务", "これらの情報は任務執行に役立ちますね", "이 표시들은 임무를 진행할 때 도움이 될 거예요.", "這些提示能幫助執行任務");
        AddLanguageProperty("GuideTeach_1405_1", "开始行动吧，指挥官", "では行動開始です！　司令官", "그럼 움직이죠, 지휘관님", "開始行動吧，司令官");

        //GuideTeach_1406_X 这个距离……建议使用鱼雷攻击
        AddLanguageProperty("GuideTeach_1406_0", "这个距离……建议使用鱼雷攻击", "この距離……ここは魚雷の使用をおすすめします", "이 거리라면...어뢰를 사용해 공격하는 것이 좋겠어요.", "這個距離……建議使用魚雷攻擊");

        //GuideTeach_1407_X  轻点按钮，会直接瞄准敌方旗舰发射鱼雷哟！
        AddLanguageProperty("GuideTeach_1407_0", "轻点按钮，会直接瞄准敌方旗舰发射鱼雷哟！", "ボタンをタップすると、自動で敵の旗艦に向けて魚雷を発射できます！", "가볍게 누르면 적 기함을 조준한 뒤 어뢰가 발사돼요!", "輕點按鈕，會直接瞄準敵方旗艦發射魚雷喲！");

        //GuideTeach_1408_X 全部解决啦～
        AddLanguageProperty("GuideTeach_1408_0", "全部解决啦～", "全部片付けたわ", "모두 해결됐어요!", "全部解決啦～");
        AddLanguageProperty("GuideTeach_1408_1", "这应该能帮主力舰队减轻一些压力吧", "これなら主力艦隊のストレスもかなり減りそうね", "이제 주력 함대의 부담을 조금 덜 수 있을 거예요.", "這應該能幫主力艦隊減輕一些壓力吧");
        AddLanguageProperty("GuideTeach_1408_2", "那就向马塔潘角出发吧", "ズドラーヴァ！　このままマタパン岬へ向かいましょう！", "그럼 마타판 곶으로 출발해요.", "那就向馬塔潘角出發吧");

        //GuideTeach_1409_X  可以使用副炮进行攻击。
        AddLanguageProperty("GuideTeach_1409_0", "可以使用副炮进行攻击。", "副砲で攻撃できますよ。", "부포를 사용해서 공격할 수 있어요.", "可以使用副砲進行攻擊。");

        //GuideTeach_1501_X 侦测到多个舰队
        AddLanguageProperty("GuideTeach_1501_0", "侦测到多个舰队", "複数の艦隊を見つけましたー！", "다수의 함대가 탐지됐어요.", "偵測到多個艦隊");
        AddLanguageProperty("GuideTeach_1501_1", "敌人位置已标记", "敵の位置を表示しますね", "적의 위치가 이미 표시됐어요.", "敵人位置已標記");

        //GuideTeach_1502_X  试试用侦察机搜索敌人
        AddLanguageProperty("GuideTeach_1502_0", "试试用侦察机搜索敌人", "偵察機を使って敵を探測しましょう", "탐사기를 사용해서 적을 탐색해 보세요.", "試試用偵察機搜索敵人");

        //GuideTeach_1503_X  操作太累的话，尝试使用自动功能吧
        AddLanguageProperty("GuideTeach_1503_0", "操作太累的话，尝试使用自动功能吧", "操作につかれたら、オート機能も試してみてくださいね", "조작이 힘들면 자동 기능을 사용해 보세요.", "操作太累的話，嘗試使用自動功能吧");

        //GuideTeach_1504_X 抢占T字有利，获得攻击加成
        AddLanguageProperty("GuideTeach_1504_0", "抢占T字有利，获得攻击加成", "T字有利になれば、攻撃力が大幅にアップします", "선점은 공격력이 높은 T자형이 유리해요.", "搶佔T字有利，獲得攻擊加成");

        //GuideTeach_1505_X 会战中，舰姬受到的伤害不会恢复，请多小心
        AddLanguageProperty("GuideTeach_1505_0", "会战中，舰姬受到的伤害不会恢复，请多小心", "戦闘中、艦姫がダメージを受けても回復出来ません。気をつけてください！", "전투 중 함희가 받은 피해는 회복이 불가능하니 조심하세요.", "會戰中，艦姬受到的傷害不會恢復，請多小心");

        //GuideTeach_1506_X 指挥官有注意到能量条吗？
        AddLanguageProperty("GuideTeach_1506_0", "指挥官有注意到能量条吗？", "司令官は、このエネルギーゲージに気がつきましたか？", "지휘관님 기력칸이 보이시나요?", "司令官有注意到能量條嗎？");

        //GuideTeach_1507_X 这是敌我双方当前的能量值
        AddLanguageProperty("GuideTeach_1507_0", "这是敌我双方当前的能量值", "これは敵味方双方の現在のエネルギーです", "이건 적과 아군의 현재 기력치예요.", "這是敵我雙方當前的能量值");

        //GuideTeach_1508_X 能量充足，才能发动攻击
        AddLanguageProperty("GuideTeach_1508_0", "能量充足，才能发动攻击", "エネルギーを貯めてから、攻撃できます", "기력이 충분해야 공격할 수 있어요.", "能量充足，才能發動攻擊");

        //GuideTeach_1509_X 攻击能触发连击时间
        AddLanguageProperty("GuideTeach_1509_0", "攻击能触发连击时间", "攻撃すると連撃タイムが発生します", "공격하면 공격 시간이 활성돼요.", "攻擊能觸發連擊時間");

        //GuideTeach_1510_X  继续攻击，可以刷新连击时间
        AddLanguageProperty("GuideTeach_1510_0", "继续攻击，可以刷新连击时间", "攻撃を継続すると、連撃タイムが更新されます", "계속해서 공격하면 공격시간을 갱신할 수 있어요.", "繼續攻擊，可以刷新連擊時間");

        //GuideTeach_1511_X  连击中，对方不能反击
        AddLanguageProperty("GuideTeach_1511_0", "连击中，对方不能反击", "連撃の間、敵は反撃できませんよ！", "아군 공격 시간중에 적은 반격할 수 없어요!", "連擊中，對方不能反擊");

        //GuideTeach_1512_X 指挥官，有最新通讯
        AddLanguageProperty("GuideTeach_1512_0", "指挥官，有最新通讯", "司令官、新しい通信です", "지휘관님 새로운 정보입니다!", "司令官，有最新通訊");
        AddLanguageProperty("GuideTeach_1512_1", "目标已与敌主力脱离", "目標は敵軍主力と離れました", "목표물이 적의 주력부대에서 이탈했어요.", "目標已與敵主力脫離");
        // The Korean text here begins with an ellipsis followed by a space, while the other three
        // texts do not. Leading and trailing whitespace is part of the literal and is passed to
        // AddLanguageProperty exactly as written.
        AddLanguageProperty("GuideTeach_1512_2", "正逃往……我们这边……", "こちらのほうへ……向かっているみたいです", ".... 이쪽 방향으로 오고 있어요.....!", "正逃往……我們這邊……");
        AddLanguageProperty("GuideTeach_1512_3", "很危险啊，先回避呼叫援军……", "危ないよ、いったん回避して援軍を待たない？", "너무 위험해요,일단 지원을 요청하는 게 좋겠어요!", "很危險啊，先回避呼叫援軍……");
        AddLanguageProperty("GuideTeach_1512_4", "太迟了，目标已经过来了，上吧！", "もう遅いみたいね。目標が目の前まで来てるわよ", "이미 늦었어요! 목표물이 이미 도착했어요. 공격!", "太遲了，目標已經過來了，上吧！");

        //GuideTeach_1513_X 简直是作弊啦，这么强的防御……
        AddLanguageProperty("GuideTeach_1513_0", "简直是作弊啦，这么强的防御……", "反則よ！　こんなに防御が硬いなんて", "이런, 적의 방어가 이렇게 단단하다니....", "簡直是作弊啦，這麼強的防禦……");
        AddLanguageProperty("GuideTeach_1513_1", "都说了呼叫援军的嘛", "だから援軍を待とうと言ったのに", "제가 지원군 부르자고 말씀드렸잖아요!", "都說了呼叫援軍的嘛");
        AddLanguageProperty("GuideTeach_1513_2", "支援到了……", "支援が来ました！", "지원군이 도착했어요....!", "支援到了……");
        AddLanguageProperty("GuideTeach_1513_3", "感染体防御失效", "アビソールの防御が薄くなったみたいです！", "감염체 방어 효과가 약해졌어요!", "感染體防禦失效");
        AddLanguageProperty("GuideTeach_1513_4", "是！开始追击！", "オケイ！　追撃します！", "알겠어요! 추격 시작!", "是！開始追擊！");

        //GuideTeach_1601_X 鱼雷！危险！
        AddLanguageProperty("GuideTeach_1601_0", "鱼雷！危险！", "魚雷！　危ないっ！！", "어뢰다! 위험해요!", "魚雷！危險！");

        //GuideTeach_1602_X 炮击落点标记！
        AddLanguageProperty("GuideTeach_1602_0", "炮击落点标记！", "よーし！ 砲撃の落下地点をマークしましたー！", "포격 낙하지점이 표시돼요!", "炮擊落點標記！");

        //GuideTeach_1603_X 离开落点就能躲避炮击了！
        AddLanguageProperty("GuideTeach_1603_0", "离开落点就能躲避炮击了！", "落下地点から離れれば砲撃をかわせるので、がんばってくださいね", "낙하지점을 피해야 포격을 피할 수 있어요!", "離開落點就能躲避炮擊了！");

        //GuideTeach_1604_X 跑……跑了……
        AddLanguageProperty("GuideTeach_1604_0", "跑……跑了……", "にっ……逃げられたわ……", "하아..도망갔어...", "跑……跑了……");
        AddLanguageProperty("GuideTeach_1604_1", "追击吗，指挥官，差一点就能消灭感染体了", "司令官、追撃する？　もう少しでアビソールを殲滅できそうだけど", "지휘관님, 추격할까요? 감염체를 소멸시킬 수 있었는데…!", "追擊嗎，司令官，差一點就能消滅感染體了");
        AddLanguageProperty("GuideTeach_1604_2", "我们的状态也不太好呢，建议先回基地休整", "でも、こちらも被害が大きいから、いちど基地にもどりましょう", "부대의 상태가 좋지 않으니 먼저 기지로 돌아가서 정비하는 게 좋겠어요.", "我們的狀態也不太好呢，建議先回基地休整");

        //GuideTeach_1701_X 有厉害的武器可以装备了呢
        AddLanguageProperty("GuideTeach_1701_0", "有厉害的武器可以装备了呢", "新しい武器を装備してみましょうか", "새로운 무기를 장착할 수 있어요.", "有厲害的武器可以裝備了呢");

        // Group 1703 has no group comment of its own, and the GuideTeach numbering jumps from 1701
        // to 1703 here and later from 1901 to 1903 and 1905. Group numbers therefore act as
        // identifiers rather than a dense sequence, and a new group can take any unused number.
        AddLanguageProperty("GuideTeach_1703_0", "每个舰姬的装备栏位能使用的装备都不同哦", "艦姫ごとに装備枠や使用可能な装備が異なります", "각 함희의 장비 슬롯에 각각 다른 장비를 장착할 수 있어요.", "每個艦姬的裝備欄位能使用的裝備都不同哦");
        AddLanguageProperty("GuideTeach_1703_1", "换上更好的装备，战力增长很多呢", "強力な装備のおかげで、戦力もかなりあがりましたね", "좋은 장비를 장착하면 전투력이 더욱 상승할 거예요!", "換上更好的裝備，戰力增長很多呢");

        //GuideTeach_1704_X 继续行动吧，指挥官
        AddLanguageProperty("GuideTeach_1704_0", "继续行动吧，指挥官", "では、作戦を続けましょう。司令官！", "계속하세요 지휘관님.", "繼續行動吧，司令官");

        //GuideTeach_1801_X 侦测到攻击，防御模式启动
        AddLanguageProperty("GuideTeach_1801_0", "侦测到攻击，防御模式启动", "攻撃を探知しました、防御モードに切り替えちゃいます！", "공격이 감지됐어요. 방어 모드 가동!", "偵測到攻擊，防禦模式啟動");

        //GuideTeach_1802_X 紧急制动～停下来！
        AddLanguageProperty("GuideTeach_1802_0", "紧急制动～停下来！", "緊急ブレーキ！　スローチナ！　 とまってとまってー！", "긴급 제동~멈춰요!", "緊急制動～停下來！");

        //GuideTeach_1803_X 乘对方武器冷却，继续前进
        AddLanguageProperty("GuideTeach_1803_0", "乘对方武器冷却，继续前进", "敵が武装を冷却してるウチに、前進しましょう！", "적의 무기가 쿨타임 중이니 계속 전진하세요.", "乘對方武器冷卻，繼續前進");


        //GuideTeach_1901_X 指挥官阁下，目前您只接收到这个委托哦
        AddLanguageProperty("GuideTeach_1901_0", "指挥官阁下，目前您只接收到这个委托哦", "司令官、このポイントの探索任務を行えるようになりましたよ", "지휘관님, 현재 받은 의뢰가 이것뿐이네요.", "司令官閣下，目前您只接收到這個委託哦");

        //GuideTeach_1903_X 新组建1只编队来执行委托吧
        AddLanguageProperty("GuideTeach_1903_0", "新组建1只编队来执行委托吧", "新しい艦隊を編成して探索任務を遂行しましょう", "새로운 편대를 구성해서 의뢰를 진행하세요.", "新組建1只編隊來執行委託吧");

        //GuideTeach_1905_X 好的，现在开始执行探索委托吧
        AddLanguageProperty("GuideTeach_1905_0", "好的，现在开始执行探索委托吧", "では、探索任務を始めましょうか", "네, 그럼 의뢰 탐색을 시작하겠습니다.", "好的，現在開始執行探索委託吧");

        //GuideTeach_1906_X 还需要一些时间呢，之后记得迎接返航编队哦
        AddLanguageProperty("GuideTeach_1906_0", "还需要一些时间呢，之后记得迎接返航编队哦", "もう少し時間が掛かりそうですねー。のんびり艦隊の帰還を待ちましょうか", "시간이 조금 필요해요. 귀항하는 편대의 환영도 잊지 마세요.", "還需要一些時間呢，之後記得迎接返航編隊哦");

        AddLanguageProperty("GuideTeach_1907_0", "剧情对话GuideTeach_1907_0", "剧情对话GuideTeach_1907_0", "1", "2");

        //GuideTrigger_4101_X 拖动舰姬到池子可修理舰姬
        AddLanguageProperty("GuideTrigger_4101_0", "拖动舰姬到池子可修理舰姬", "補給する艦姫を補給装置までにドラッグ＆ドロップしてください", "함희를 정비실에 드래그하면 수리할 수 있어요.", "拖動艦姬到池子可修理艦姬");
        //GuideTrigger_5002_X 指挥官是第一次使用建造功能吗
        AddLanguageProperty("GuideTrigger_5002_0", "指挥官是第一次使用建造功能吗", "建造機能を使って仲間を増やしましょうか", "지휘관님 건조 기능을 처음 사용하시나요?", "司令官是第一次使用建造功能嗎");
        // The build walkthrough uses GuideTrigger_ keys instead of GuideTeach_ ones. Groups 5003,
        // 5005 and 5006 are registered without comments of their own: 5003 holds steps 0 to 2,
        // while 5005 and 5006 hold only step 0.
        AddLanguageProperty("GuideTrigger_5003_0", "建造分为3种", "建造は3種類あります", "건조는 총 3가지로 나뉩니다.", "建造分為3種");
        AddLanguageProperty("GuideTrigger_5003_1", "这次试试普通建造吧", "今回は普通建造を試してみましょう！", "보통건조를 시도해 보세요.", "這次試試普通建造吧");
        AddLanguageProperty("GuideTrigger_5003_2", "开始后可以看到建造需要的时间", "こちらは今回の建造に必要な時間です", "시작 후 건조 소모 시간을 확인할 수 있어요.", "開始後可以看到建造需要的時間");
        AddLanguageProperty("GuideTrigger_5005_0", "也可以加快建造速度，像这样", "建造スピードを上げることもできます、こんなふうに！", "이렇게 하면 건조 속도를 높일 수 있답니다.", "也可以加快建造速度，像這樣");
        AddLanguageProperty("GuideTrigger_5006_0", "点击建造完成", "建造完了をタップ", "건조완료를 누르세요.", "點擊建造完成");
        //GuideTrigger_5007_X 建造教程到此结束
        AddLanguageProperty("GuideTrigger_5007_0", "基本使用方法就是这些啦，祝您游戏愉快", "基本の説明はこれで終わりです。いっぱいゲームを楽しんでくださいね！　 スパシーバ！　", "기본 사용 방법은 이렇습니다. 즐겁게 플레이 하세요!", "基本使用方法就是這些啦，祝您遊戲愉快");
        // The Simplified Chinese text here says 司令官, unlike most other Simplified rows, which say
        // 指挥官. A term search over that column therefore has to cover both spellings.
        AddLanguageProperty("GuideTrigger_5050_0", "游戏推送可以让司令官第一时间获取建造完成等各种重要通知，需要推送吗？", "建造完了やイベント開催などの大事な情報は「プッシュ通知」ですぐに司令官に届きます。プッシュ通知を設定しましょう！", "건조완료 등 각종 중요 정보를 알림으로 받을 수 있어요. 알림을 수신하시겠어요?", "遊戲推送可以讓司令官第一時間獲取建造完成等各種重要通知，需要推送嗎？");
        //GuideTrigger_5060_X  指挥官，出击编队还有空闲位置，满编出击才能更好的发挥战力
        AddLanguageProperty("GuideTrigger_5060_0", "指挥官，出击编队还有空闲位置，满编出击才能更好的发挥战力", string.Empty, "지휘관님 출격할 부대에 빈 자리가 있어요.부대에 인원이 모두 차 있어야 전투력을 발휘할 수 있어요.", "司令官，出擊編隊還有空閒位置，滿編出擊才能更好的發揮戰力");
        // Group 5081 registers steps 0 and 2 but no step 1. Step suffixes are therefore not always
        // contiguous or zero-based; the same holds for 5204, which has steps 1 and 2, and 5601,
        // which has only step 1.
        AddLanguageProperty("GuideTrigger_5081_0", "我们来尝试建造武器。", "我们来尝试建造武器。", "그럼 무기를 개발해 볼까요", "我們來嘗試建造武器。");
        AddLanguageProperty("GuideTrigger_5081_2", "首选来建造一个主炮吧。", "首选来建造一个主炮吧。", "먼저 주포를 개발해 봐요.", "首選來建造一個主砲吧。");

        //GuideTrigger_5103_X 放置需要强化的舰姬（109）
        AddLanguageProperty("GuideTrigger_5103_0", "这边放入需要强化的舰姬", "強化する艦姫を配置してください", "여기에 강화가 필요한 함희를 놓으세요.", "這邊放入需要強化的艦姬");
        //GuideTrigger_5104_X 然后添加作为素材的舰姬（110破阵）
        AddLanguageProperty("GuideTrigger_5104_0", "然后添加作为素材的舰姬就可以啦", "そして強化素材となる艦姫を追加すれば強化を行えます", "그 다음 재료로 사용될 함희를 추가하면 돼요.", "然後添加作為素材的艦姬就可以啦");

        //GuideTrigger_5201_X/5205_X 放入需要觉醒的舰姬
        AddLanguageProperty("GuideTrigger_5201_0", "首先，放入需要觉醒的舰姬", "スキルを解放させる艦姫を配置してください", "먼저 각성할 함희를 놓으세요.", "首先，放入需要覺醒的艦姬");
        //GuideTrigger_5202_X 放入同名舰姬素材开始解封技能
        AddLanguageProperty("GuideTrigger_5202_0", "然后添加必须的素材，就可以开始觉醒啦", "必要な素材を追加すると、スキルを解放できるようになります", "그 다음 필요한 재료를 추가하면 각성이 시작돼요.", "然後添加必須的素材，就可以開始覺醒啦");
        //GuideTrigger_5204_X 技能解封完毕！
        AddLanguageProperty("GuideTrigger_5204_1", "好的！技能觉醒完毕～！", "ハラショー！ スキルを解放しましたね！", "잘하셨어요!스킬 각성이 완료됐어요~!", "好的！技能覺醒完畢～！");
        //GuideTrigger_5204_X 技能解封完毕！
        AddLanguageProperty("GuideTrigger_5204_2", "在战斗中试试技能的威力吧！", "戦闘でスキルを試してみましょう！", "전투 중 스킬 위력을 확인해 보세요!", "在戰鬥中試試技能的威力吧！");

        //GuideTrigger_5301_X 指挥官，先放入可被改造的舰姬哦
        AddLanguageProperty("GuideTrigger_5301_0", "指挥官，先放入可被改造的舰姬哦", "司令官、改造する艦姫を配置してください", "지휘관님 먼저 개조할 함희를 놓으세요.", "司令官，先放入可被改造的艦姬哦");
        //GuideTrigger_5302_X 如果材料足够的话就可以开始改造啦
        AddLanguageProperty("GuideTrigger_5302_0", "如果材料足够的话就可以开始改造啦", "素材が足りていれば改造を行えます", "재료가 충분하면 개조를 시작할 수 있어요.", "如果材料足夠的話就可以開始改造啦");
        //GuideTrigger_5303_X 指挥官，战术训练上限已解除
        AddLanguageProperty("GuideTrigger_5303_0", "终于来了！单舰限定训练！很有挑战性哦！", "「単艦行動」ミッションにチャレンジ出来るようになりました！ すごくハードな訓練だそうですよ！", "드디어! 단독함대 한정 훈련 제한이 풀렸어요!", "終於來了！單艦限定訓練！很有挑戰性哦！");
        //GuideTrigger_5303_X 指挥官，战术训练上限已解除
        AddLanguageProperty("GuideTrigger_5303_1", "相对的！会奖励很多舰姬改造核心哦！", "でもそのかわり、艦姫の改造素材が手に入りますよ！", "함희 개조의 핵심 재료를 보상으로 받을 수 있어요!", "相對的！會獎勵很多艦姬改造核心哦！");

        //GuideTrigger_5401_X 放置需要强化的装备（225破阵）
        AddLanguageProperty("GuideTrigger_5401_0", "选择需要强化的装备放入这边吧，指挥官", "強化する装備を配置してください", "강화가 필요한 장비를 이곳에 놓으세요 지휘관님.", "選擇需要強化的裝備放入這邊吧，司令官");
        //GuideTrigger_5402_X 开始强化装备，强化需要4把鱼雷（226）
        AddLanguageProperty("GuideTrigger_5402_0", "看来素材足够哦，那么,开始强化吧", "素材が足りていますね、では強化を行いましょう", "재료를 모두 모았다면 강화를 시작해 보세요.", "看來素材足夠哦，那麼,開始強化吧");
        //GuideTrigger_5501_X 放置需要改造的装备（229破阵）
        AddLanguageProperty("GuideTrigger_5501_0", "将需要改造的装备放进来", "改造する装備を配置してください", "개조할 장비를 이곳에 놓으세요.", "將需要改造的裝備放進來");
        //GuideTrigger_5502_X 开始改造装备，改造需要5个4驱鱼雷头和30个装备改造核心 （230）
        AddLanguageProperty("GuideTrigger_5502_0", "恩，指挥官有准备足够的材料呢，开始改造吧", "素材が足りていますね、では改造を行いましょう", "재료를 모두 모았다면 개조를 시작해 보세요", "恩，司令官有準備足夠的材料呢，開始改造吧");
        //GuideTrigger_5503_X 指挥官，装备改造训练上限已解除
        AddLanguageProperty("GuideTrigger_5503_0", "哦哦哦！终于开启这个训练啦！", "特殊ミッション「戦術訓練」が開放されました！", "오!!! 드디어 이 훈련이 오픈됐어요!", "哦哦哦！終於開啟這個訓練啦！");
        //GuideTrigger_5503_X 指挥官，装备改造训练上限已解除
        AddLanguageProperty("GuideTrigger_5503_1", "完成训练的话，会奖励很多装备改造核心哦！", "訓練を完了すると、装備改造素材が手に入りますよ！", "훈련이 완성되면 장비 개조의 핵심 재료를 보상받을 수 있어요!", "完成訓練的話，會獎勵很多裝備改造核心哦！");

        //5601深渊狱
        //进入深渊狱
        AddLanguageProperty("GuideTrigger_5601_1", "这边还是先看看新解锁的功能吧", "まずは新しく解放された機能を見てみましょう", "우선 잠금 해제된 신규 기능들을 살펴봐요.", "這邊還是先看看新解鎖的功能吧");
        //5603第二天深渊狱
        AddLanguageProperty("GuideTrigger_5603_0", "专家们正在研究净化深渊感染的方法呢", "科学者たちは深淵感染を浄化する方法を研究しているみたいですね", "전문가들이 어비스의 감염 정화 방법을 연구하고 있어요.", "專家們正在研究淨化深淵感染的方法呢");
        //深渊狱进入侵蚀任务
        AddLanguageProperty("GuideTrigger_5603_1", "我们来看看现在可以做些什么吧", "今のわたしたちになにができるのか、見てみましょう", "무엇을 할 수 있는지 알아볼까요?", "我們來看看現在可以做些什麼吧");
        //深渊狱开启第一阶段任务
        AddLanguageProperty("GuideTrigger_5603_2", "好像可以开启第一阶段的净化啦", "どうやら第1段階の浄化ができるようになったみたいです", "1단계 정화를 시작할 수 있을 것 같군요.", "好像可以開啟第一階段的淨化啦");
        //5604第三天深渊狱
        AddLanguageProperty("GuideTrigger_5604_0", "看来还需要一定时间，指挥官如果担心的话，可以常来看看哦", "しばらく時間が掛かりそうですねー、もし心配であれば、時々お見舞いに来てあげてくださいね", "시간이 좀 필요할 것 같아요. 만약 걱정이 된다면 수시로 확인하세요.", "看來還需要一定時間，司令官如果擔心的話，可以常來看看哦");
        //鬼姬打击
        AddLanguageProperty("GuideTrigger_5605_0", "哦！差点忘了！这边也可以捕捉鬼姬的！", "あっ忘れるところだった、実は特殊ミッション「鬼姫挑戦」でも鹵獲可能な鬼姫がいます！", "아 맞다! 그리고 이곳에서 귀희를 포획할 수 있어요!", "哦！差點忘了！這邊也可以捕捉鬼姬的！");
        // Group 5606 has a single step and no comment of its own. It sits between the commented
        // rows for 5605 and 5607 as part of the sequence introduced by the 5601 comment.
        AddLanguageProperty("GuideTrigger_5606_0", "每天都可以来的哟！", "毎日チャレンジしてくださいね！", "매일 오셔서 도전하실 수 있어요!", "每天都可以來的喲！");
        //5607
        AddLanguageProperty("GuideTrigger_5607_0", "哎呀!值班人员呢！真是不负责任！", "大変！鬼姫が危険状態です！早く科学者たちを呼ばないと…", "아이참!왜 아무도 없는거죠!", "哎呀!值班人員呢！真是不負責任！");
        // Group 5607 holds steps 0 and 1. The later key GuideTrigger_56011_0 is a separate
        // five-digit group, not step 1 of 5601, so the digits must be kept exactly as written when
        // those rows are copied or searched.
        AddLanguageProperty("GuideTrigger_5607_1", "只好我们自己来处理啦", "むむむ。ここはわたしたちでやるしかないですね", "우리가 직접 처리할 수 밖에 없겠어요.", "只好我們自己來處理啦");
        //5608
        AddLanguageProperty("GuideTrigger_5608_0", "幸好，需要用到的药剂都在这边", "幸い、必要な薬はそろってるみたいです", "다행히 필요한 약제들이 여기에 다 있네요.", "幸好，需要用到的藥劑都在這邊");
        //5609
        AddLanguageProperty("GuideTrigger_5609_0", "分别使用这两种药剂，应该能稳定下来", "この2種類の薬を使えば、安定させられるはず", "두 약제를 따로따로 나눠서 사용하면 안정시킬 수 있을거예요.", "分別使用這兩種藥劑，應該能穩定下來");
        //56011
        AddLanguageProperty("GuideTrigger_56011_0", "终于，脱离危险啦……", "よかった！やっと、安定しましたね", "드디어 위험에서 벗어났네요.....", "終於，脫離危險啦……");
        //战场决斗
        AddLanguageProperty("GuideTrigger_6001_0", "这么多场战斗之后，想要与其他指挥官较量吗", "そろそろ他の司令官と腕試しをしてみませんか？", "많은 전투를 거쳤으니 이제 다른 지휘관과 대결해보고 싶지 않나요?", "這麼多場戰鬥之後，想要與其他司令官較量嗎");
        // Group 6002 holds steps 0 to 3 and follows the single-step 6001 row under the same 战场决斗
        // comment. Together they form one four-plus-one sequence of texts for the duel area.
        AddLanguageProperty("GuideTrigger_6002_0", "这里就是指挥官之间的战术演练场啦", "じゃん！ ここが演習場です。模擬戦ができる場所ですよー！", "이곳이 바로 지휘관들의 전술 훈련장이에요.", "這裡就是司令官之間的戰術演練場啦");
        AddLanguageProperty("GuideTrigger_6002_1", "选择对手之后", "こうやって対戦相手を選択した後で……", "상대 선택 후", "選擇對手之後");
        AddLanguageProperty("GuideTrigger_6002_2", "在这里可以编辑出战阵容", "ここで出撃する艦隊を編成できます！", "이곳에서 출전할 함희를 편성할 수 있어요.", "在這裡可以編輯出戰陣容");
        AddLanguageProperty("GuideTrigger_6002_3", "接下来，可以开始对战啦", "これで他の司令官の艦隊と対戦開始です！", "다른 지휘관님과 대전을 시작할 수 있어요.", "接下來，可以開始對戰啦");

        //疗养岛
        //01
        AddLanguageProperty("GuideTrigger_6201_0", "战斗也是很累的呢，能偶尔放个假什么的就太棒啦～", "戦闘ばかりでは疲れますよね。たまには気分転換でバカンスに行きたいな", "전투만 하면 너무 힘들어요,휴식을 가면 정말 좋겠다~", "戰鬥也是很累的呢，能偶爾放個假什麼的就太棒啦～");
        //02
        AddLanguageProperty("GuideTrigger_6202_0", "基地旁的海岛已经修整完毕啦！", "あっそういえば、基地付近のリゾート島は整備完了したそうですよ！", "기지 근처 섬의 정비를 완료했어요!", "基地旁的海島已經修整完畢啦！");
        //03
        AddLanguageProperty("GuideTrigger_6203_0", "那么，指挥官想让谁休假呢～", "では、司令官はどの娘に休暇を与えたいですか？", "지휘관님,휴가를 보낼 함희를 선택하세요~", "那麼，司令官想讓誰休假呢～");
        //04
        AddLanguageProperty("GuideTrigger_6204_0", "休假果然让人心情愉快呢～好感度增加，战斗力也会提升哦！", "休暇に入ると艦姫の好感度が上がります！ 好感度レベルに応じて戦力も上がるみたいですよ！", "휴가는 호감도를 대폭으로 상승시킬 수 있어요,전투력 또한 같이 올라가요!", "休假果然讓人心情愉快呢～好感度增加，戰鬥力也會提升哦！");
        //05
        AddLanguageProperty("GuideTrigger_6204_1", "对了！指挥官领导我们获得战斗胜利的时候，好感度也会增加哦！", "ちなみに好感度は戦闘に勝利することで上げることも出来ます。", "잊지마세요! 지휘관님께서 저희를 이끌고 전투에서 승리하면 호감도가 증가해요!", "對了！司令官領導我們獲得戰鬥勝利的時候，好感度也會增加哦！");
        // All four texts for GuideAI are the same three question marks, so each language receives
        // identical output for this key.
        AddLanguageProperty("GuideAI", "???", "???", "???", "???");
        // From here the keys stop using the group-and-step scheme and use descriptive names with a
        // UIBattleGuide prefix. The rows are registered the same way, so only the exact key
        // spelling distinguishes them.
        AddLanguageProperty("UIBattleGuide_TorpedoAimErr", "你这没瞄准啊，重新来过", "もう一度照準を合わせてください", "다시 조준해 보세요.", "你這沒瞄準啊，重新來過");
        // This row and the one above give the two torpedo-aiming outcomes, a miss and a success.
        // Note the two spellings used in this block, TorpedoAimSucc and SearchFlightAimSuccess,
        // because a key has to match character for character.
        AddLanguageProperty("UIBattleGuide_TorpedoAimSucc", "瞄准成功,松开手指", "照準成功、指を放してください", "조준 성공! 손가락을 떼세요.", "瞄準成功,鬆開手指");
        AddLanguageProperty("UIBattleGuide_SearchFlightAimSuccess", "这就对了，松开手指释放侦察机！", "指を放して偵察機を出しましょう！", "잘했어요. 손가락을 떼서 탐사기를 날리세요!", "這就對了，鬆開手指釋放偵察機！");
        // The three SearchFlight rows give one success text and two different failure texts: one
        // for being too far away and one for not targeting an enemy group.
        AddLanguageProperty("UIBattleGuide_SearchFlightAimError", "再靠近一点！", "もう少し近くに", "조금 더 가까이 접근하세요!", "再靠近一點！");
        AddLanguageProperty("UIBattleGuide_SearchFlightPosErr", "指定敌群释放侦察机噢", "敵位置を指定して偵察機を出しましょう", "적군을 지정해서 탐사기를 날리세요.", "指定敵群釋放偵察機噢");
        // This key has no underscore between UIBattleGuide and Warning, unlike
        // UIBattleGuide_TorpedoAimErr above. UIBattleGuidePrompt_ below follows the same joined
        // form.
        AddLanguageProperty("UIBattleGuideWarning_BadDir", "这是要到哪儿去呢，目标在前方~", "目標は前方です、迷わないでください", "어디로 보내시는거예요. 목표물이 앞에 있어요~", "這是要到哪兒去呢，目標在前方~");
        AddLanguageProperty("UIBattleGuidePrompt_Movement", "调整朝向后，松开摇杆让舰队自动前进", "向きを調整してバーチャル操舵輪を手放せば、艦隊は自動で前進します", "방향을 조정하면 함대가 자동으로 전진해요", "調整朝向後，鬆開搖杆讓艦隊自動前進");
        AddLanguageProperty("UIBattleGuidePrompt_SubCannons", "猎杀模式，以消灭敌人为主要目标", "掃討作戦、敵を追撃し殲滅せよ", "섬멸 모드는 적을 소멸하는 것이 주요 목표예요!", "獵殺模式，以消滅敵人為主要目標");
        // The Chinese and Korean texts contain inline <color=yellow>…</color> markup around two
        // phrases, while the Japanese text carries none. Any tag pair added or removed has to stay
        // balanced in each text separately.
        AddLanguageProperty("UIBattleGuidePrompt_Defense_EB", "使用<color=yellow>紧急制动</color>，能立即<color=yellow>停止前进</color>", "緊急ブレーキを使うと、ただちにストップします", "<color=yellow>긴급 제동</color> 즉시 <color=yellow>함대가 전진을 멈춥니다.</color>", "使用<color=yellow>緊急制動</color>，能立即<color=yellow>停止前進</color>");
        // As in the row above, the markup appears only in the Chinese and Korean texts. The Korean
        // text splits the same two highlighted phrases around its particles, so tag positions
        // differ from the Chinese ones even where the meaning matches.
        AddLanguageProperty("UIBattleGuidePrompt_Defense_ES", "<color=yellow>紧急转向</color>，能大幅增加<color=yellow>转向速度</color>，在需要快速转向的情况下非常有效", "緊急方向転換は、方向転換時の速度を大幅に上昇させます", "<color=yellow>긴급 방향 전환</color>으로 <color=yellow>방향 전환 속도</color>를 크게 높일 수 있습니다. 빠른 방향 전환이 필요할 때 아주 유용해요.", "<color=yellow>緊急轉向</color>，能大幅增加<color=yellow>轉向速度</color>，在需要快速轉向的情況下非常有效");

        // This is a lone GuideTrigger_5901 row placed after the UIBattleGuide rows. Its position
        // in the method groups it with nothing; only its key relates it to the other GuideTrigger
        // rows.
        AddLanguageProperty("GuideTrigger_5901_0", "点击可以进入深渊模式", "こちらをタップして「深淵モード」に挑戦できます", "누르면 어비스 모드로 진입합니다.", "點擊可以進入深淵模式");

        // From this row to the end of the method, every call passes string.Empty as the Japanese
        // text. The 10001 block that starts here has intro steps 0 to 2, three GuideTrigger_Goal_
        // rows, closing steps 10002_0 and 10002_1, and a failure line under 10003_0.
        AddLanguageProperty("GuideTrigger_10001_0", "欢迎来到舰队靶场～指挥官～", string.Empty, "함대 사격장에 오신 걸 환영해요 지휘관님~", "2");
        AddLanguageProperty("GuideTrigger_10001_1", "今天的测试项目是什么呢……我看看……", string.Empty, "오늘 연습하실 프로젝트는 뭐냐면…한 번 보자...", "2");
        AddLanguageProperty("GuideTrigger_10001_2", "就是这个啦！试试不同舰种主炮的射程吧！", string.Empty, "바로 그거예요！다른 함희 종류로 주포를 사용해 보세요！", "2");
        // GuideTrigger_Goal_ keys carry no number and name the objective directly. These three
        // cover the long, middle and short ranges that the intro text at 10001_2 asks the player
        // to try, one per ship type.
        AddLanguageProperty("GuideTrigger_Goal_FarCannonsFire", "战舰的主炮可以在远程开始攻击，尝试在远程进行一次主炮攻击", string.Empty, "전함의 주포는 원거리에서 공격이 가능해요. 원거리에서 주포를 사용해 보세요", "2");
        AddLanguageProperty("GuideTrigger_Goal_MiddleCannonsFire", "轻巡的主炮覆盖中程范围，尝试在中程使用主炮吧", string.Empty, "경순양함의 주포는 중거리에서 공격이 가능해요. 중거리에서 주포를 사용해 보세요", "2");
        AddLanguageProperty("GuideTrigger_Goal_NearCannonsFire", "驱逐的主炮覆盖近程范围，尝试在近程使用主炮吧", string.Empty, "구축함의 주포는 근거리에서 공격이 가능해요. 근거리에서 주포를 사용해 보세요", "2");

        // Steps 0 and 1 of 10002 are the closing lines of the 10001 block, used for the successful
        // outcome; the failure outcome has its own key under 10003.
        AddLanguageProperty("GuideTrigger_10002_0", "做的很好呢！", string.Empty, "잘 하셨어요！", "2");
        AddLanguageProperty("GuideTrigger_10002_1", "今天就先到这里，拜啦～", string.Empty, "오늘은 여기까지 하도록 해요.바이바이~", "2");

        //10003
        AddLanguageProperty("GuideTrigger_10003_0", "指挥官，真可惜任务失败…要好好看战斗提示啊！", string.Empty, "지휘관님 미션을 아쉽게 실패했어요…전투 지시를 잘 보셔야 해요！", "2");

        //10011-10012
        AddLanguageProperty("GuideTrigger_10011_2", "就是这个啦！试着完成一次三连击吧！", string.Empty, "바로 그거예요！세 번 연속공격을 시도해 보세요！", "2");
        // From 10011 on, each block has the same shape: an intro under the <n>1_2 key with no _0
        // or _1 in this method, one or more Goal rows, and a failure line under the <n>2_0 key.
        // For example, this block is 10011_2, Goal_TripleAttack, 10012_0.
        AddLanguageProperty("GuideTrigger_Goal_TripleAttack", "规划好能量，在一次连击中进行三次攻击", string.Empty, "기력을 잘 사용해야 해요. 연속 공격중에 세 번은 공격에 성공해야 해요", "2");

        // Failure lines use three wordings: energy planning (only here), fleet planning (10022,
        // 10032, 10042, 10072, 10092, 10102) and reading the battle hints (10003, 10052, 10062,
        // 10082, 10112, 10122). Because each key repeats its own literal, a wording change means
        // editing every row that uses that wording.
        AddLanguageProperty("GuideTrigger_10012_0", "指挥官，真可惜任务失败…战斗中要规划好能量哦！", string.Empty, "지휘관님 미션을 아쉽게 실패했어요…전투 중에 기력을 잘 사용해야 해요！", "2");

        //10021-10022
        AddLanguageProperty("GuideTrigger_10021_2", "就是这个啦！试着触发一次一、二巡的技能连击吧", string.Empty, "바로 그거예요！1차,2차 공격에 스킬을 연속으로 발동시켜 보세요", "2");
        AddLanguageProperty("GuideTrigger_Goal_TwiceSkill", "规划好能量，在一二巡分别触发两次技能。", string.Empty, "기력을 잘 사용해야 해요. 1차,2차 공격에 스킬을 잘 분배해서 두 번 다 스킬을 발동시켜야 해요.", "2");

        AddLanguageProperty("GuideTrigger_10022_0", "指挥官，真可惜任务失败…规划好您的舰队再来吧！", string.Empty, "지휘관님 미션을 아쉽게 실패했어요…부대를 다시 잘 편성해서 다시 시도해 보세요！", "2");
        //10031 - 10032	
        AddLanguageProperty("GuideTrigger_10031_2", "就是这个啦！试着触发一次一、二、三巡的技能连击吧", string.Empty, "바로 그거예요！1차,2차,3차 공격에 스킬을 연속으로 발동시켜 보세요", "2");
        // ThriceSkill extends TwiceSkill from two rounds to three within one combo. The Korean
        // texts number the rounds as 1차, 2차, 3차 where the Chinese uses 一、二、三巡.
        AddLanguageProperty("GuideTrigger_Goal_ThriceSkill", "规划好能量，在一次连击中的一、二、三巡分别触发一次技能。", string.Empty, "기력을 잘 사용해야 해요. 연속 공격 중에 1차,2차,3차 공격 스킬을 잘 분배해서 스킬을 발동시켜야 해요.", "2");

        AddLanguageProperty("GuideTrigger_10032_0", "指挥官，真可惜任务失败…规划好您的舰队再来吧！", string.Empty, "지휘관님 미션을 아쉽게 실패했어요…부대를 다시 잘 편성해서 다시 시도해 보세요！", "2");

        //10041-10042
        AddLanguageProperty("GuideTrigger_10041_2", "就是这个啦！试着在一次连击内消灭所有敌人吧！", string.Empty, "바로 그거예요！처음 연속 공격으로 적을 섬멸해 보세요！", "2");
        AddLanguageProperty("GuideTrigger_Goal_OnceKill", "规划好能量，在一次连击中消灭所有敌人。", string.Empty, "기력을 잘 사용해야 해요. 처음 연속 공격으로 적을 모두 섬멸하세요.", "2");

        AddLanguageProperty("GuideTrigger_10042_0", "指挥官，真可惜任务失败…规划好您的舰队再来吧！", string.Empty, "지휘관님 미션을 아쉽게 실패했어요…부대를 다시 잘 편성해서 다시 시도해 보세요！", "2");

        //10051-10052
        AddLanguageProperty("GuideTrigger_10051_2", "就是这个啦！尝试一下阵型的切换吧！", string.Empty, "바로 그거예요！진형을 교체해 보세요！", "2");
        // The 10051 block has the most Goal rows, five in all: down for double column, up for
        // single column, left for the triangle formation, right for line abreast, and finally a
        // line-abreast T-advantage attack. The swipe direction stated in each text is the only
        // place these rows tie a gesture to a formation.
        AddLanguageProperty("GuideTrigger_Goal_DoubleVertical", "向下滑动屏幕切换为双纵阵，双纵阵为最平衡的整型兼顾速度与转向。", string.Empty, "아래로 스크롤 시 2열 종대로 변경.이 진형은 속도와 방향전환이 가장 평균적인 진형이에요.", "2");
        AddLanguageProperty("GuideTrigger_Goal_SingleVertical", "向上滑动屏幕切换为单纵阵，单纵阵为速度最快的整型，转向则较慢。", string.Empty, "위로 스크롤 시 1 열 종대로 변경.이 진형은 속도가 가장 빠른 진형이지만 방향 전환은 비교적 느린 편이에요.", "2");
        AddLanguageProperty("GuideTrigger_Goal_Wheel", "向左滑动屏幕切换为三角阵，三角阵为转向最快的整型，速度则较慢。", string.Empty, "좌측으로 스크롤 시 삼각진 변경.이 진형은 방향 전환이 가장 빠른 진형이지만 속도는 느린 편이에요.", "2");
        // SingleHorizontal and SingleHorizontalT differ only by the trailing T. Their texts link
        // them: this row says line abreast often produces T advantage, and the next asks for one
        // T-advantage attack.
        AddLanguageProperty("GuideTrigger_Goal_SingleHorizontal", "向右滑动屏幕切换为单横阵，单横阵有大概率造成T有利但是速度与转向都很慢。", string.Empty, "우측으로 스크롤 시 1열 횡대 변경.이 진형은 높은 확률로 'T자 유리'상태로 조성.속도와 방향 전환이 모두 느림.", "2");
        AddLanguageProperty("GuideTrigger_Goal_SingleHorizontalT", "运用单横阵触发一T有利攻击。", string.Empty, "1열 횡대를 운영하여 'T자 유리' 공격을 만들어 보세요.", "2");

        AddLanguageProperty("GuideTrigger_10052_0", "指挥官，真可惜任务失败…要好好看战斗提示啊！", string.Empty, "지휘관님 미션을 아쉽게 실패했어요…전투 지시를 잘 보셔야 해요！", "2");

        //10061-10062
        AddLanguageProperty("GuideTrigger_10061_2", "就是这个啦！试着利用T有利消灭敌人吧！", string.Empty, "바로 그거예요！'T자 유리'상태를 이용해서 적들을 섬멸해 보세요！", "2");
        AddLanguageProperty("GuideTrigger_Goal_TKill", "触发T有利攻击消灭敌人，单横阵更容易触发T有利攻击。", string.Empty, "T자 유리'상태로 적들을 섬멸하세요. 1열 횡대는 'T자 유리'상태로 쉽게 만들어 줘요.", "2");

        AddLanguageProperty("GuideTrigger_10062_0", "指挥官，真可惜任务失败…要好好看战斗提示啊！", string.Empty, "지휘관님 미션을 아쉽게 실패했어요…전투 지시를 잘 보셔야 해요！", "2");

        //10071-10072
        AddLanguageProperty("GuideTrigger_10071_2", "就是这个啦！试着触发一次防御技能吧！", string.Empty, "바로 그거예요！방어 스킬을 발동시켜 보세요！", "2");
        // The Korean goal text names the ordinary attack types in parentheses (main guns,
        // torpedoes, air strikes), which the Chinese text does not. The columns are not required
        // to match in detail.
        AddLanguageProperty("GuideTrigger_Goal_DefenseSkill", "触发一次防御技能，只有敌方的常规攻击才能触发防御技能。", string.Empty, "방어 스킬을 발동시키려면 적이 보통 공격(주포,어뢰,공습)을 해야 방어 스킬이 발동 돼요.", "2");

        AddLanguageProperty("GuideTrigger_10072_0", "指挥官，真可惜任务失败…规划好您的舰队再来吧！", string.Empty, "지휘관님 미션을 아쉽게 실패했어요…부대를 다시 잘 편성해서 다시 시도해 보세요！", "2");

        //10081-10082
        AddLanguageProperty("GuideTrigger_10081_2", "就是这个啦！试着掌握航母的攻击范围吧！", string.Empty, "바로 그거예요！항공모함의 공격 범위를 장악해 보세요！", "2");
        // The 10081 block registers three Goal rows ordered from the farthest air-strike range to
        // the nearest, and the middle-range row describes that range as the carrier's closest one.
        AddLanguageProperty("GuideTrigger_Goal_MostFarFlightFire", "航母可在超远距离进行攻击，尝试在超远距离进行一次空袭。", string.Empty, "항공모함은 초원거리에서 공격할 수 있어요. 초원거리에서 공습공격을 해 보세요.", "2");
        AddLanguageProperty("GuideTrigger_Goal_FarFlightFire", "航母也可在远距离进行攻击，尝试在远距离进行一次空袭。", string.Empty, "항공모함은 원거리에서 공격할 수 있어요. 원거리에서 공습공격을 해 보세요.", "2");
        AddLanguageProperty("GuideTrigger_Goal_MiddleFlightFire", "航母的最近的攻击范围为中距离，尝试在中距离进行一次空袭。", string.Empty, "항공모함의 가장 짧은 공격 거리는 중거리에요. 중거리에서 공습공격을 해 보세요.", "2");

        AddLanguageProperty("GuideTrigger_10082_0", "指挥官，真可惜任务失败…要好好看战斗提示啊！", string.Empty, "지휘관님 미션을 아쉽게 실패했어요…전투 지시를 잘 보셔야 해요！", "2");

        //10091-10092
        AddLanguageProperty("GuideTrigger_10091_2", "就是这个啦！试着触发一次恢复技能吧！", string.Empty, "바로 그거예요！회복 스킬을 발동시켜 보세요！", "2");
        // The Chinese goal text states the condition for the recovery skill, that hit points are
        // below full, as an instruction. The Korean text words it as already achieved, so the two
        // are not interchangeable when edited.
        AddLanguageProperty("GuideTrigger_Goal_RecoverSkill", "成功触发一次恢复技能，只有在生命值未满的时候才能触发恢复技能。", string.Empty, "회복 스킬 사용에 성공했어요. 내구력이 꽉 차 있지 않을 경우에만 회복 스킬이 발동 돼요.", "2");

        AddLanguageProperty("GuideTrigger_10092_0", "指挥官，真可惜任务失败…规划好您的舰队再来吧！", string.Empty, "지휘관님 미션을 아쉽게 실패했어요…부대를 다시 잘 편성해서 다시 시도해 보세요！", "2");

        //10101-10102
        AddLanguageProperty("GuideTrigger_10101_2", "就是这个啦！试着利用反击消灭敌人吧！", string.Empty, "바로 그거예요！반격을 이용해서 적들을 섬멸해 보세요！", "2");
        AddLanguageProperty("GuideTrigger_Goal_BackSkillKill", "利用反击技能消灭敌人，只有反击技能才能对敌方造成伤害。", string.Empty, "반격을 이용해서 적들을 섬멸하세요. 반격 스킬이 있어야만 적에게 데미지를 입힐 수 있어요.", "2");

        AddLanguageProperty("GuideTrigger_10102_0", "指挥官，真可惜任务失败…规划好您的舰队再来吧！", string.Empty, "지휘관님 미션을 아쉽게 실패했어요…부대를 다시 잘 편성해서 다시 시도해 보세요！", "2");

        //10111-10112
        AddLanguageProperty("GuideTrigger_10111_2", "就是这个啦！试着躲避敌方的炮击吧！", string.Empty, "바로 그거예요！적의 포격을 회피해 보세요！", "2");
        // The distance rules in this text and in HitSuccess below run in opposite directions: an
        // evasion becomes likelier the farther the player is from the enemy, and a hit becomes
        // likelier the closer, each only within range.
        AddLanguageProperty("GuideTrigger_Goal_EludeCannons", "成功躲避一次敌方的炮击，若在敌方射程内离敌人越远成功躲避的几率越大。", string.Empty, "적의 포격을 회피하는데 성공했어요. 적과의 거리가 멀수록 회피 확률이 올라가요", "2");

        AddLanguageProperty("GuideTrigger_10112_0", "指挥官，真可惜任务失败…要好好看战斗提示啊！", string.Empty, "지휘관님 미션을 아쉽게 실패했어요…전투 지시를 잘 보셔야 해요！", "2");

        //10121-10122
        AddLanguageProperty("GuideTrigger_10121_2", "就是这个啦！试着成功命中敌方一次吧！", string.Empty, "바로 그거예요！적에게 공격을 명중시켜 보세요！", "2");
        AddLanguageProperty("GuideTrigger_Goal_HitSuccess", "成功命中敌方一次，若在己方射程内距离越近命中几率越高。", string.Empty, "적에게 공격을 명중시키세요. 적과의 거리가 가까울수록 명중 확률이 올라가요", "2");

        // This is the final call, and nothing runs after it, so the method's work is complete once
        // this call returns. The 10121 block ends here with its failure line.
        AddLanguageProperty("GuideTrigger_10122_0", "指挥官，真可惜任务失败…要好好看战斗提示啊！", string.Empty, "지휘관님 미션을 아쉽게 실패했어요…전투 지시를 잘 보셔야 해요！", "2");
    }
}

/*
 * Builds a per-instance table that maps text keys to display strings in one language, picked by
 * the static languageType. Both constructors run SetLanguageProperties, which passes each key with
 * its candidate texts to AddLanguageProperty. Each AddLanguageProperty overload tests one language
 * and otherwise hands the call to the overload taking one fewer value, ending at the two-argument
 * form that writes the dictionary. Because languageType is static, the custom constructor also
 * sets the language for every later instance built with the parameterless one.
 */
using System.Collections.Generic;

public partial class LanguageProperty
{
    /// <summary>
    /// Holds only the texts chosen for the language current at construction; since writes go
    /// through the indexer, a key written twice keeps its last value instead of throwing.
    /// </summary>
    private Dictionary<string, string> propertyDic = new Dictionary<string, string>();
    /// <summary>
    /// Sets languageType before filling the table because SetLanguageProperties reads it; the
    /// assignment is static, so it outlasts this instance.
    /// </summary>
    public LanguageProperty(LanguageType customLanguage)
    {
        languageType = customLanguage;
        SetLanguageProperties();
    }
    /// <summary>
    /// Uses languageType as it stands: Korean by default, or whatever an earlier custom
    /// construction set.
    /// </summary>
    public LanguageProperty()
    {
        SetLanguageProperties();
    }
    /// <summary>
    /// Shared by all instances and read on every AddLanguageProperty call, so changing it affects
    /// only tables built afterwards.
    /// </summary>
    public static LanguageType languageType = LanguageType.韩国语;
    /// <summary>
    /// 多国语言
    /// </summary>
    private void AddLanguageProperty(string languagePropertyKey, string languagePropertyKeyValue)
    {
        // End of every overload chain: writes the value unconditionally, replacing any earlier
        // entry for the key.
        propertyDic[languagePropertyKey] = languagePropertyKeyValue;
    }
    private void AddLanguageProperty(string languagePropertyKey, string languagePropertyKeyValue_0, string languagePropertyKeyValue_1)
    {
        // Japanese picks value_1; every other language falls back to value_0.
        if (languageType == LanguageType.日本語)
        {
            propertyDic[languagePropertyKey] = languagePropertyKeyValue_1;
        }
        else
        {
            AddLanguageProperty(languagePropertyKey, languagePropertyKeyValue_0);
        }
    }
    private void AddLanguageProperty(string languagePropertyKey, string languagePropertyKeyValue_0, string languagePropertyKeyValue_1, string languagePropertyKeyValue_2)
    {
        // Korean picks value_2; otherwise the Japanese check runs next.
        if (languageType == LanguageType.韩国语)
        {
            propertyDic[languagePropertyKey] = languagePropertyKeyValue_2;
        }
        else
        {
            AddLanguageProperty(languagePropertyKey, languagePropertyKeyValue_0, languagePropertyKeyValue_1);
        }
    }
    private void AddLanguageProperty(string languagePropertyKey, string languagePropertyKeyValue_0, string languagePropertyKeyValue_1, string languagePropertyKeyValue_2, string languagePropertyKeyValue_3)
    {
        // With Traditional Chinese set, value_3 is stored at once; any other language drops
        // value_3 and goes on through the Korean and Japanese checks.
        if (languageType == LanguageType.繁體中文)
        {
            propertyDic[languagePropertyKey] = languagePropertyKeyValue_3;
        }
        else
        {
            AddLanguageProperty(languagePropertyKey, languagePropertyKeyValue_0, languagePropertyKeyValue_1, languagePropertyKeyValue_2);
        }
    }
    /// <summary>
    /// English is tested first, then the checks descend through Traditional Chinese, Korean and
    /// Japanese to value_0.
    /// </summary>
    private void AddLanguageProperty(string languagePropertyKey, string languagePropertyKeyValue_0, string languagePropertyKeyValue_1, string languagePropertyKeyValue_2, string languagePropertyKeyValue_3, string languagePropertyKeyValue_4)
    {
        if (languageType == LanguageType.English)
        {
            propertyDic[languagePropertyKey] = languagePropertyKeyValue_4;
        }
        else
        {
            AddLanguageProperty(languagePropertyKey, languagePropertyKeyValue_0, languagePropertyKeyValue_1, languagePropertyKeyValue_2, languagePropertyKeyValue_3);
        }
    }

    /// <summary>
    /// The texts of the update screen and of DownloadManager, which are shown before the
    /// downloaded language table replaces this one; then the guide texts.
    /// </summary>
    private void SetLanguageProperties()
    {
        // Resource check
        AddLanguageProperty("UIVELNOTIX_Check_Resouce", "正在检查资源…", "リソースを確認中…", "리소스 확인 중…", "正在檢查資源…");
        // Like every call here, this passes four texts, so it enters the five-string overload:
        // Traditional Chinese, Korean and Japanese are tested in that order, and any other
        // language, English included, stores the first text.
        AddLanguageProperty("UIVELNOTIX_Resouce_Order_Download_Failed", "资源列表获取失败，稍后将自动重试", "リソースリストの取得に失敗しました。しばらくすると自動で再試行します", "리소스 목록을 가져오지 못했습니다. 잠시 후 자동으로 다시 시도합니다.", "資源列表獲取失敗，稍後將自動重試");
        AddLanguageProperty("UIVELNOTIX_Delete_Legacy_Resouce", "正在清理旧版本资源…", "旧バージョンのリソースを削除中…", "이전 버전 리소스 삭제 중…", "正在清理舊版本資源…");

        // Game version update
        AddLanguageProperty("UIVELNOTIX_Need_Update_New_Version_Title", "版本更新", "バージョンアップデート", "버전 업데이트", "版本更新");
        AddLanguageProperty("UIVELNOTIX_Need_Update_New_Version", "发现新版本，请更新游戏后再进入", "新しいバージョンがあります。アップデートしてからプレイしてください", "새 버전이 있습니다. 게임을 업데이트한 후 이용해 주세요.", "發現新版本，請更新遊戲後再進入");
        AddLanguageProperty("UIVELNOTIX_Go_To_Update", "前往更新", "アップデートへ", "업데이트하기", "前往更新");

        // New resources: the size in red ("12.5M") comes right before UIVELNOTIX_Update_Size.
        AddLanguageProperty("UIVELNOTIX_Update_Size", "的资源需要更新", "のリソースをアップデートする必要があります", "의 리소스를 업데이트해야 합니다.", "的資源需要更新");
        AddLanguageProperty("UIVELNOTIX_Need_Action_Flow", "更新将消耗移动数据流量，建议在Wi-Fi环境下下载", "アップデートにはデータ通信が発生します。Wi-Fi環境でのダウンロードをおすすめします", "업데이트 시 데이터가 소모됩니다. Wi-Fi 환경에서 다운로드하는 것을 권장합니다.", "更新將消耗行動數據流量，建議在Wi-Fi環境下下載");
        AddLanguageProperty("UIVELNOTIX_Download", "下载", "ダウンロード", "다운로드", "下載");

        // Download and unpacking progress. UIVELNOTIX_Download_Speed is placed inside a format
        // string, so it must not hold braces.
        AddLanguageProperty("UIVELNOTIX_Downloading", "正在下载", "ダウンロード中", "다운로드 중", "正在下載");
        AddLanguageProperty("UIVELNOTIX_Download_Speed", "下载速度", "ダウンロード速度", "다운로드 속도", "下載速度");
        AddLanguageProperty("UIVELNOTIX_Uncompress_Packet", "正在解压资源包", "リソースパックを展開中", "리소스 팩 압축 해제 중", "正在解壓資源包");
        AddLanguageProperty("UIVELNOTIX_Uncompress_Dont_Flow", "正在解压资源，不消耗流量", "リソースを展開中です（データ通信は発生しません）", "리소스 압축 해제 중입니다. 데이터가 소모되지 않습니다.", "正在解壓資源，不消耗流量");

        // Download errors. {0} is the first failed file, {1} the number of failed files.
        AddLanguageProperty("UIVELNOTIX_Resouce_Download_Failed", "资源下载失败", "リソースのダウンロードに失敗しました", "리소스 다운로드에 실패했습니다.", "資源下載失敗");
        // Every variant keeps both {0} and {1}, so the same two arguments fill whichever text was
        // chosen.
        AddLanguageProperty("UIVELNOTIX_Resouce_ReDownload", "{0}等{1}个文件下载失败，请重新下载", "{0}など{1}個のファイルのダウンロードに失敗しました。もう一度ダウンロードしてください", "{0} 등 {1}개 파일의 다운로드에 실패했습니다. 다시 다운로드해 주세요.", "{0}等{1}個檔案下載失敗，請重新下載");

        // System notice
        AddLanguageProperty("UIVELNOTIX_System_Notify", "系统提示", "システム通知", "시스템 알림", "系統提示");

        // Resource fix
        AddLanguageProperty("UIVELNOTIX_Fix_Button_Text", "修复", "修復", "복구", "修復");
        AddLanguageProperty("UIVELNOTIX_Fix_ResouceContent", "修复将检查全部本地资源，可能需要一些时间。是否开始修复？", "修復ではすべてのローカルリソースを確認するため、時間がかかる場合があります。修復を開始しますか？", "복구는 모든 로컬 리소스를 확인하므로 시간이 걸릴 수 있습니다. 복구를 시작하시겠습니까?", "修復將檢查全部本地資源，可能需要一些時間。是否開始修復？");
        AddLanguageProperty("UIVELNOTIX_Button_Cancel", "取消", "キャンセル", "취소", "取消");
        AddLanguageProperty("UIVELNOTIX_Button_Sure", "确定", "OK", "확인", "確定");
        AddLanguageProperty("UIVELNOTIX_Fix_Resouce", "正在修复资源", "リソースを修復中", "리소스 복구 중", "正在修復資源");
        AddLanguageProperty("UIVELNOTIX_Fix_Success_Tip", "资源修复完成，即将重新检查更新", "リソースの修復が完了しました。アップデートを再確認します", "리소스 복구가 완료되었습니다. 업데이트를 다시 확인합니다.", "資源修復完成，即將重新檢查更新");
        AddLanguageProperty("UIVELNOTIX_Fix_Failed_Tip", "资源修复失败，是否重新修复？", "リソースの修復に失敗しました。もう一度修復しますか？", "리소스 복구에 실패했습니다. 다시 복구하시겠습니까?", "資源修復失敗，是否重新修復？");

        // Called last, once all the update-screen keys above are in propertyDic.
        AddGuideTeachProperty();
    }
}

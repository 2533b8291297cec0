/*
 * Assigns explicit int values to forty-one named points, rising without gaps in steps of ten from
 * register at 10 to firstPKBoss at 410.
 */
namespace AF{
    public enum SDK_Point
    {
        register = 10, purchase = 20, twitter = 30, teachComplete = 40, get7DaysBonus = 50,
        levelUpTo20 = 60, completeChapter3 = 70, guild = 80, buyGiftBag = 90, completeChapter9 = 100,
        completeAllDayTask = 110, completeAllWeekTask = 120, completeOnceSpecialBuild = 130, completeOnceBuild = 140, completeOnceShipAction = 150,
        completeOnceShipTraining = 160, completeOnceChallenging = 170, completeOnceFleetManoeuvre = 180, completeOncePVP = 190, firstComplete5StarBoat = 200,
        initiateSettlement = 210, cancelSettlement = 220,createRole = 230,achievementUnlocked= 240,levelUnlocked= 250, loginGame = 260,
        firstPvpShip = 270,firstPvpSports = 280,firstBuildShip = 290,firstBuildEquip = 300,firstShipStrong = 310, 
        firstShipUpSkill =320,firstShipReform =330, firstShipBreach = 340,firstEquipStrong = 350, firstEquipBreach=360,
        /// <summary>
        /// Reordering these lines changes no value, but a member added after firstPKBoss without
        /// its own value would become 411, off the steps of ten.
        /// </summary>
        firstEquipReform= 370,ghostPurify = 380, firstEnterBeach = 390, firstUseAR=400, firstPKBoss=410
    }
}

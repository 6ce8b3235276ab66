/*
 * Holds the player's stage, weapon flags, start coins and power levels, loading each from
 * PlayerPrefs in the constructor and writing them back under the same string keys. The constructor
 * reads every key once. SaveToLocal writes most fields together, while SetStartCoins and the three
 * Enhance methods change one value and store it at once. Float powers that read as 0, as when
 * never saved, fall back to a default.
 */
using System;
using UnityEngine;

namespace LocalData
{
    public class PlayerData
    {
        //当前关卡
        public string currentStage;
        //冰箭是否开启
        public Int32 isIceArrowEnabled;
        //火箭是否开启
        public Int32 isFireArrowEnabled;
        //炸弹是否开启
        public Int32 isBombEnabled;
        //开始道具数量
        public int startCoinNum = 20;
        //火药威力等级
        public float powder;
        //炸弹的威力
        public float bombPowder;
        //炮弹威力
        public float firePowder;
        public PlayerData()
        {
            currentStage = PlayerPrefs.GetString("currentStage");
            Debug.Log($"获取到当前关卡: {currentStage}");
            // A missing flag reads as 0; the flags are kept as ints, not bools.
            isIceArrowEnabled = PlayerPrefs.GetInt("isIceArrowEnabled");
            isFireArrowEnabled = PlayerPrefs.GetInt("isFireArrowEnabled");
            isBombEnabled = PlayerPrefs.GetInt("isBombEnabled");
            // Unsaved start coins keep the default of 20.
            startCoinNum = PlayerPrefs.GetInt("startCoinNum", startCoinNum);
            powder = PlayerPrefs.GetFloat("powder");
            // A stored 0 can't be told apart from a missing key, so either one becomes 1 here.
            if (powder == 0)
            {
                powder = 1f;
            }
            firePowder = PlayerPrefs.GetFloat("firePowder");
            if (firePowder == 0)
            {
                firePowder = 1f;
            }
            bombPowder = PlayerPrefs.GetFloat("bombPowder");
            if (bombPowder == 0)
            {
                // Unsaved bomb power starts at 5 rather than 1.
                bombPowder = 5f;
            }
        }
        //设置可开始的道具数量
        public void SetStartCoins(int coins)
        {
            startCoinNum = coins;
            PlayerPrefs.SetInt("startCoinNum", startCoinNum);
        }

        //保存到本地
        public void SaveToLocal()
        {
            // Uses the same keys the constructor reads; startCoinNum and bombPowder are stored
            // only by their own methods.
            PlayerPrefs.SetString("currentStage", currentStage);
            PlayerPrefs.SetFloat("powder", powder);
            PlayerPrefs.SetFloat("firePowder", firePowder);
            PlayerPrefs.SetInt("isBombEnabled", isBombEnabled);
            PlayerPrefs.SetInt("isIceArrowEnabled", isIceArrowEnabled);
            PlayerPrefs.SetInt("isFireArrowEnabled", isFireArrowEnabled);
        }
        //弹道威力增强
        public void EnhancePowder()
        {
            // Example: powder 1 becomes 1.15, stored at once.
            powder *= 1.15f;
            //保存到本地
            PlayerPrefs.SetFloat("powder", powder);
        }
        //弹道威力增强
        public void EnhanceFirePowder()
        {
            firePowder *= 1.15f;
            //保存到本地
            PlayerPrefs.SetFloat("firePowder", firePowder);
        }
        //炸弹威力增强
        public void EnhanceBombPowder()
        {
            // Calls compound: from 5, one call gives 5.75 and n calls give 5 × 1.15^n.
            bombPowder *= 1.15f;
            //保存到本地
            PlayerPrefs.SetFloat("bombPowder", bombPowder);
        }
    }
}

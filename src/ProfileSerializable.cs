/*
 * Holds one player profile for binary serialization: ID, name, avatar image bytes, the character
 * part IDs and the game points. colorCard and Avatar are not serialized, so after loading,
 * LoadAvatar must rebuild the texture from AvatarBytes.
 */
using UnityEngine;
using System;

[Serializable]
public class ProfileSerializable
{
    #region PROPERTIES
    [Header("Main Data")]
    public bool Active;
    public bool IsProfile;
    public int ID;
    public string Name;
    [NonSerialized]
    public Color colorCard;
    [Header("Avatar Image")]
    public byte[] AvatarBytes;
    [NonSerialized]
    public Texture2D Avatar;
    [Header("Skeletons Info")]
    public int idMainCharacter;
    public int idOutfit;
    public int idHead;
    public int idAccesory;
    [Header("Game Stats")]
    public int lastMinigamePoints;
    public int currentGamePoints;
    public int currentRoundGamePoints;
    #endregion

    #region CONSTRUCTORS
    public ProfileSerializable()
    {
        this.InitPoints();
    }
    #endregion

    #region METHODS
    public void LoadAvatar()
    {
        this.Avatar = new Texture2D(256, 256);
        this.Avatar.LoadImage(this.AvatarBytes);
    }

    /// <summary>
    /// Zeroes all three point counters; the constructor calls it too.
    /// </summary>
    public void InitPoints()
    {
        this.currentGamePoints = 0;
        this.currentRoundGamePoints = 0;
        this.lastMinigamePoints = 0;
    }
    #endregion
}

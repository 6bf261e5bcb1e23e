/*
 * Enums and a serializable board preferences struct for a web API's data. Every value field in
 * Prefs is nullable, so it can stay unset instead of falling back to the enum's zero member or
 * false. The keywords public and private are written with @ so they can serve as enum member
 * names.
 */
using System;

namespace EasyFeedback.APIs
{
    public enum AccessibilityLevel
    {
        disabled = 0,
        members = 1,
        observers = 2,
        org = 3,
        @public = 4
    }

    public enum CardAgeMode
    {
        regular = 0,
        pirate = 1
    }

    public enum Invitations
    {
        admins = 0,
        members = 1
    }

    public enum PermissionLevel
    {
        org = 0,
        @private = 1,
        @public = 2
    }

    [Serializable]
    public struct Prefs
    {
        public PermissionLevel? permissionLevel;
        public AccessibilityLevel? voting;
        public AccessibilityLevel? comments;
        public Invitations? invitations;
        public bool? selfJoin;
        public bool? cardCovers;
        public CardAgeMode? cardAging;
        public bool? calendarFeedEnabled;
        public string background;
        /// <summary>
        /// The two background image fields are typed object, so their shape is not fixed here.
        /// </summary>
        public object backgroundImage;
        public object backgroundImageScaled;
        public bool? backgroundTile;
        public string backgroundBrightness;
        public string backgroundColor;
        public bool? canBePublic;
        public bool? canBeOrg;
        public bool? canBePrivate;
        public bool? canInvite;
    }
}

/// <summary>
/// Three small enums: banner ad sizes, drag phases, and UI versus world animation targets.
/// </summary>
public enum BannerAdSize{Banner,IABBanner,Leaderboard,MediumRectangle,SmartBanner,CustomBanner};

public enum DragType{Drag,DragBegin,DragEnds};

public enum AnimPositionType{UI_Element,World_Element};

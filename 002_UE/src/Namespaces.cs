// Namespaces that files of this project import and that hold none of the classes they use;
// they stand declared here so the imports resolve.
namespace Assets.Script { }
namespace Assets.Scripts.UI_Scripts.UiManager { }
namespace Assets.Scripts.Boss_Level { }
namespace DevelopTools { }
namespace Effect_Script { }
namespace Debug_Scripts { }
namespace ResourcesScriptableObject { }
namespace UI_For_Role_OR_Level { }
namespace ModelCollection { }
namespace Logic { }
namespace Live2D { }
namespace VelrotixGame.CSVRead { }

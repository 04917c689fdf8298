// 只被 using 引入、src 里没有类型的命名空间
namespace ASL { }
namespace LS { }
namespace TankProperty { }
namespace GalleDex { }
namespace ECST { }
namespace Pb { }
namespace MissileCode { }
namespace LCMsg { }
namespace Common { }
namespace AttributeTool { }

using System;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
    public static class HlpSet
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PreSelectedSetup Trans(this SetupMethod setupMethod)
        {
            switch (setupMethod)
            {
                case SetupMethod.匹配局部最优:
                case SetupMethod.紧匹配追求速度:
                case SetupMethod.中等匹配追求效率:
                case SetupMethod.松匹配追求效果:
                case SetupMethod.匹配局部最优_超高分辨率_超低效率:
                    {
                        if (Enum.TryParse(setupMethod.ToString(), out PreSelectedSetup result))
                        {
                            return result;
                        }
                        break;
                    }
                case SetupMethod.图片不动:
                case SetupMethod.锚点对齐:
                    {
                        return PreSelectedSetup.Z;
                    }
                default: throw new ArgumentOutOfRangeException(nameof(setupMethod));
            }
            throw new Exception(nameof(setupMethod));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SetupMethod Trans(this PreSelectedSetup setupMethod)
        {
            if (Enum.TryParse(setupMethod.ToString(), out SetupMethod result))
            {
                return result;
            }
            throw new NullReferenceException(nameof(SetupMethod));
        }
    }
}

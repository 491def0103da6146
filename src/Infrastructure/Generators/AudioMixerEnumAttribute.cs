using System;

namespace Code.Infrastructure.Generators
{
    /// <summary>
    /// Marks the enum of the audio mixer's groups.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum)]
    public class AudioMixerEnumAttribute : Attribute
    {
    }
}

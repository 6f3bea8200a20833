using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.Services
{
    /// <summary>
    /// The delegate for returning an instance of <see cref="IFrame"/>
    /// </summary>
    public delegate IFrame FrameSource();
}

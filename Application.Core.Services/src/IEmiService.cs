using Application.Core.Domain.Emi;
using Application.Core.Models.Emi;

namespace Application.Core.Services
{
    /// <summary>
    /// Converts between EMI file bytes and EmiConfig; Serialize builds its output from an input
    /// model, not from an EmiConfig.
    /// </summary>
    public interface IEmiService
    {
        /// <summary>
        /// Deserializes EMI file to Emi Config object.
        /// </summary>
        /// <param name="emiFile">EMI file.</param>
        /// <returns>The generated Emi Config object</returns>
        EmiConfig Deserialize(byte[] emiFile);

        /// <summary>
        /// Serializes inputModel to EMI file.
        /// </summary>
        /// <param name="inputModel">The input model.</param>
        /// <returns>The byte array with EMI file, zipped Emi Config object.</returns>
        byte[] Serialize(EmiConfigInputModel inputModel);
    }
}

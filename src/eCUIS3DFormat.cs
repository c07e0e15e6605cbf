/*
 * Stereoscopic 3D format codes with explicit values 0 through 8, plus one separate code for non-3D
 * output.
 */
namespace ServiceLibrary
{
    public enum eCUIS3DFormat
    {
        CUI_eS3DFramePacking = 0,
        CUI_eS3DFieldAlternative = 1,
        CUI_eS3DLineAlternative = 2,
        CUI_eS3DSideBySideFull = 3,
        CUI_eS3DLDepth = 4,
        CUI_eS3DLDepthGraphicsGraphicsDeptch = 5,
        CUI_eS3DTopBottom = 6,
        CUI_eS3DSideBySideHalfHorizSubSampling = 7,
        CUI_eS3DSideBySideHalfQuincunxSubSampling = 8,
        /// <summary>
        /// The non-3D code is 63, well apart from the 0 to 8 range.
        /// </summary>
        CUI_eNonS3D = 63
    }
}

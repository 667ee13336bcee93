/*
 * Lists viewer kinds; with no explicit values, CCTV is zero and each later member counts up by
 * one.
 */
namespace IXLAVO.Integriti.Integration.Common.ViewerIPC
{
  public enum IntegrationViewerType
  {
    CCTV,
    Biometric,
    DSLRCamera,
    IdScanner,
  }
}

/// <summary>
/// Receives one encoded camera frame (JPEG bytes) from MonitoringData.
/// </summary>
public delegate void SetTexture2DByte(byte[] bytes);

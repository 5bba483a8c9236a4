namespace Garvetra.Aio
{
    // Opaque handle types of the native driver: the wrappers only hold pointers to them and the
    // native side owns the memory, so none has fields.
    public struct AIO_SCI { }
    public struct AIO_SCI_COMM { }
    public struct AIO_NMGR { }
    public struct AIO_NMGR_IOB { }
    public struct AIO_NMGR_IOB2 { }
    public struct AIO_NCTL { }
    public struct AIO_NCTL_IOB { }
    public struct AIO_NCTL_IOB2 { }
    public struct AIO_IOB2_BI2X { }
    public struct AIO_IOB2_BI2X_AC1 { }
    public struct AIO_IOB2_BI2X_TBS { }
    public struct AIO_IOB2_BI2X_UJK { }
    public struct AIO_IOB2_BI2X_WRFIRM { }
}

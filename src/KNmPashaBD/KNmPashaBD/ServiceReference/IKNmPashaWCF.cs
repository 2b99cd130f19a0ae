namespace KNmPashaBD.ServiceReference {
    using System;
    using System.ServiceModel;
    using System.CodeDom.Compiler;
    
    
    /// <summary>
    /// Obtenido a partir de espacio de nombres: 'http://kactus', nombre: 'IKNmPashaWCF'.
    /// </summary>
    [ServiceContractAttribute(Namespace="http://kactus", ConfigurationName="ServiceReference.IKNmPashaWCF", SessionMode=System.ServiceModel.SessionMode.Required)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IKNmPashaWCF {
        
        /// <summary>
        /// Obtenido a partir de contrato de operación: 'AS_ApplyUpdates', acción: 'http://kactus/IKNmPashaWCF/AS_ApplyUpdates'.
        /// </summary>
        [OperationContractAttribute(Action="http://kactus/IKNmPashaWCF/AS_ApplyUpdates", ReplyAction="http://kactus/IKNmPashaWCF/AS_ApplyUpdatesResponse")]
        [ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);
        
        /// <summary>
        /// Obtenido a partir de contrato de operación: 'AS_GetRecords', acción: 'http://kactus/IKNmPashaWCF/AS_GetRecords'.
        /// </summary>
        [OperationContractAttribute(Action="http://kactus/IKNmPashaWCF/AS_GetRecords", ReplyAction="http://kactus/IKNmPashaWCF/AS_GetRecordsResponse")]
        [ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData);
        
        /// <summary>
        /// Obtenido a partir de contrato de operación: 'AS_DataRequest', acción: 'http://kactus/IKNmPashaWCF/AS_DataRequest'.
        /// </summary>
        [OperationContractAttribute(Action="http://kactus/IKNmPashaWCF/AS_DataRequest", ReplyAction="http://kactus/IKNmPashaWCF/AS_DataRequestResponse")]
        [ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_DataRequest(string ProviderName, object[] Data);
        
        /// <summary>
        /// Obtenido a partir de contrato de operación: 'AS_GetProviderNames', acción:
        /// 'http://kactus/IKNmPashaWCF/AS_GetProviderNames'.
        /// </summary>
        [OperationContractAttribute(Action="http://kactus/IKNmPashaWCF/AS_GetProviderNames", ReplyAction="http://kactus/IKNmPashaWCF/AS_GetProviderNamesResponse")]
        object AS_GetProviderNames();
        
        /// <summary>
        /// Obtenido a partir de contrato de operación: 'AS_GetParams', acción: 'http://kactus/IKNmPashaWCF/AS_GetParams'.
        /// </summary>
        [OperationContractAttribute(Action="http://kactus/IKNmPashaWCF/AS_GetParams", ReplyAction="http://kactus/IKNmPashaWCF/AS_GetParamsResponse")]
        [ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_GetParams(string ProviderName, ref object OwnerData);
        
        /// <summary>
        /// Obtenido a partir de contrato de operación: 'AS_RowRequest', acción: 'http://kactus/IKNmPashaWCF/AS_RowRequest'.
        /// </summary>
        [OperationContractAttribute(Action="http://kactus/IKNmPashaWCF/AS_RowRequest", ReplyAction="http://kactus/IKNmPashaWCF/AS_RowRequestResponse")]
        [ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData);
        
        /// <summary>
        /// Obtenido a partir de contrato de operación: 'AS_Execute', acción: 'http://kactus/IKNmPashaWCF/AS_Execute'.
        /// </summary>
        [OperationContractAttribute(Action="http://kactus/IKNmPashaWCF/AS_Execute", ReplyAction="http://kactus/IKNmPashaWCF/AS_ExecuteResponse")]
        [ServiceKnownTypeAttribute(typeof(object[]))]
        void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData);
        
        /// <summary>
        /// Obtenido a partir de contrato de operación: 'ProgramLogin', acción: 'http://kactus/IKNmPashaWCF/ProgramLogin'.
        /// </summary>
        [OperationContractAttribute(Action="http://kactus/IKNmPashaWCF/ProgramLogin", ReplyAction="http://kactus/IKNmPashaWCF/ProgramLoginResponse")]
        [ServiceKnownTypeAttribute(typeof(object[]))]
        int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError);
        
        /// <summary>
        /// Obtenido a partir de contrato de operación: 'Generic', acción: 'http://kactus/IKNmPashaWCF/Generic'.
        /// </summary>
        [OperationContractAttribute(Action="http://kactus/IKNmPashaWCF/Generic", ReplyAction="http://kactus/IKNmPashaWCF/GenericResponse")]
        [ServiceKnownTypeAttribute(typeof(object[]))]
        int Generic(object[] pDataIN, out object[] pDataOUT);
        
        /// <summary>
        /// Obtenido a partir de contrato de operación: 'BuscarFechaServidor', acción:
        /// 'http://kactus/IKNmPashaWCF/BuscarFechaServidor'.
        /// </summary>
        [OperationContractAttribute(Action="http://kactus/IKNmPashaWCF/BuscarFechaServidor", ReplyAction="http://kactus/IKNmPashaWCF/BuscarFechaServidorResponse")]
        System.DateTime BuscarFechaServidor();
        
        /// <summary>
        /// Obtenido a partir de contrato de operación: 'ActualizarSalidas', acción:
        /// 'http://kactus/IKNmPashaWCF/ActualizarSalidas'.
        /// </summary>
        [OperationContractAttribute(Action="http://kactus/IKNmPashaWCF/ActualizarSalidas", ReplyAction="http://kactus/IKNmPashaWCF/ActualizarSalidasResponse")]
        void ActualizarSalidas(string pStCodProg);
        
        /// <summary>
        /// Obtenido a partir de contrato de operación: 'BuscarPathProgramaArreglo', acción:
        /// 'http://kactus/IKNmPashaWCF/BuscarPathProgramaArreglo'.
        /// </summary>
        [OperationContractAttribute(Action="http://kactus/IKNmPashaWCF/BuscarPathProgramaArreglo", ReplyAction="http://kactus/IKNmPashaWCF/BuscarPathProgramaArregloResponse")]
        [ServiceKnownTypeAttribute(typeof(object[]))]
        void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT);
        
        /// <summary>
        /// Obtenido a partir de contrato de operación: 'GenerarRMT', acción:
        /// 'http://kactus/IKNmPashaWCF/GenerarRMT'.
        /// </summary>
        [OperationContractAttribute(Action="http://kactus/IKNmPashaWCF/GenerarRMT", ReplyAction="http://kactus/IKNmPashaWCF/GenerarRMTResponse")]
        [ServiceKnownTypeAttribute(typeof(object[]))]
        int GenerarRMT(object[] pDataIN);
        
        /// <summary>
        /// Obtenido a partir de contrato de operación: 'AsignaEmpresa', acción:
        /// 'http://kactus/IKNmPashaWCF/AsignaEmpresa'.
        /// </summary>
        [OperationContractAttribute(Action="http://kactus/IKNmPashaWCF/AsignaEmpresa", ReplyAction="http://kactus/IKNmPashaWCF/AsignaEmpresaResponse")]
        [ServiceKnownTypeAttribute(typeof(object[]))]
        void AsignaEmpresa(object[] pDataIN);
        
        /// <summary>
        /// Obtenido a partir de contrato de operación: 'EjecutarSQL', acción:
        /// 'http://kactus/IKNmPashaWCF/EjecutarSQL'.
        /// </summary>
        [OperationContractAttribute(Action="http://kactus/IKNmPashaWCF/EjecutarSQL", ReplyAction="http://kactus/IKNmPashaWCF/EjecutarSQLResponse")]
        [ServiceKnownTypeAttribute(typeof(object[]))]
        int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError);
    }
}

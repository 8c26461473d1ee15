/*
 * Turns external messages into one shared static record of system and user settings, which the
 * static properties expose read-only. Entries have the form "Key:Value". The semicolon-separated
 * string and array entry points build a fresh record and swap it in only if every entry parses;
 * the JSON entry point replaces the record directly. After a successful replace, OnExternalCall is
 * raised so that listeners can read the new values.
 */
using UnityEngine;
using System;


namespace JDSystem.ExternalMes
{
    public class _JDExternalMesMgr_S
    {
        public delegate void GetExternalMes();

        public static event GetExternalMes OnExternalCall;

        /// <summary>
        /// Starts as an empty record, so the properties return null fields instead of failing
        /// before any message arrives.
        /// </summary>
        static ExternalMes _externalMes = new ExternalMes();

        [System.Serializable]
        class ExternalMes
        {
     
            public string syName;
            public string syNumber;
            public string runtimeMode;
            public string userUnitName;
            public string userName;
            public string userType;
            public string userPassword;


            /// <summary>
            /// Applies one "Key:Value" entry to the matching field. Returns false for null, for a
            /// split that does not give exactly two parts (for example "UserName:a:b" gives three),
            /// or for an unknown key. An empty entry succeeds without changes. Keys are
            /// case-sensitive, and a repeated key overwrites the earlier value.
            /// </summary>
            public bool ParseOrder(string str)
            {
                if (str == null)
                {
                    Debug.Log("Message is null !");
                    return false;
                }

                if (str == string.Empty)
                {
                    return true;
                }

                string[] arrayOrder = str.Split(':');

                if (arrayOrder.Length != 2)
                {
                    Debug.Log("Please check your order format !");
                    return false;
                }

                string order = arrayOrder[0];
                
                switch (order)
                {
                    case "SyName":
                        syName = (arrayOrder[1]);
                        break;
                    case "SyNumber":
                        syNumber = (arrayOrder[1]);

                        break;
                    case "RuntimeMode":
                        runtimeMode = (arrayOrder[1]);
                        break;
                    // The key here is "UnitName", but it fills userUnitName.
                    case "UnitName":
                        userUnitName = (arrayOrder[1]);
                        break;
                    case "UserName":
                        userName = (arrayOrder[1]);
                        break;
                    case "UserType":
                        userType = (arrayOrder[1]);
                        break;
                    case "UserPassword":
                        userPassword = (arrayOrder[1]);
                        break;
                    default:
                        Debug.Log("Please check your key !"+arrayOrder[0]);
                        return false;
                       
                     
                }

                return true;

            }

            /// <summary>
            /// JsonUtility serializes the public fields of this [Serializable] class; true requests
            /// indented output.
            /// </summary>
            public override string ToString()
            {


                return JsonUtility.ToJson(this, true);



            }

        }

        public static string SyName
        {
            get { return _externalMes.syName; }
        }


        public static string SyNumber
        {
            get { return _externalMes.syNumber; }
        }

        public static string RuntimeMode
        {
            get { return _externalMes.runtimeMode; }
        }

        public static string UserUnitName
        {
            get { return _externalMes.userUnitName; }
        }

        public static string UserName
        {
            get { return _externalMes.userName; }
        }

        public static string UserType
        {
            get { return _externalMes.userType; }
        }

        public static string UserPassword
        {
            get { return _externalMes.userPassword; }
        }


        public static void ParseExternalMes(string strMes)
        {

            if (strMes == null)
            {
                Debug.Log("Message is null !");
                return;
            }

            if (strMes == string.Empty)
            {
                Debug.Log("Please check your message !");
                return;
            }

            // Parsing into a new instance leaves the current record untouched if a later entry
            // fails.
            ExternalMes externalMes = new ExternalMes();

            // "SyName:A;SyNumber:7;" splits into "SyName:A", "SyNumber:7" and "". The trailing
            // empty entry passes because ParseOrder accepts empty input.
            string[] messageArr = strMes.Split(';');

           
            for (int i = 0; i < messageArr.Length; i++)
            {
                if (!externalMes.ParseOrder(messageArr[i])) return;
     
            }
       

            _externalMes = externalMes;

            // The event fires only after the swap, so handlers read the new values.
            if (OnExternalCall != null)
            {
                OnExternalCall();
            }

        }

        /// <summary>
        /// An empty array still replaces the record with one whose fields are all null, and it
        /// still raises the event.
        /// </summary>
        public static void ParseExternalMes(string[] strArray)
        {
            ExternalMes externalMes = new ExternalMes();
            if (strArray == null)
            {
                Debug.Log("_JDExternalMesMgr_S.ParseExternalMes_Json is Wrong");
                return;
            }
            for (int i = 0; i < strArray.Length; i++)
            {
                if (!externalMes.ParseOrder(strArray[i])) return ;
      

            }

         

            _externalMes = externalMes;
         

            if (OnExternalCall != null)
            {
                OnExternalCall();
            }

        }

        public static void ParseExternalMes_Json(string strMes)
        {

            try
            {
                // Fields absent from the JSON stay null in the new record. An exception thrown
                // here, or by any event handler, ends in the catch and is only logged.
                _externalMes = JsonUtility.FromJson<ExternalMes>(strMes);

                if (OnExternalCall != null)
                {

                    OnExternalCall();
                }



            }
            catch (System.Exception)
            {

                Debug.Log("_JDExternalMesMgr_S.ParseExternalMes_Json is Wrong");


            }

        }

        /// <summary>
        /// Returns the current record as indented JSON through ExternalMes.ToString.
        /// </summary>
        public static string Log()
        {


            return _externalMes.ToString();
        }








    }





   




}

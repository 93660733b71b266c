/*
 * Holds a company's payment setup as a document tagged with ETwsDatabase.Payment: billing contact,
 * payment info, invoice numbers, tax rate, currency and per-product prices. Every property setter
 * raises PropertyChanged so that listeners are notified. A new instance starts with TVA 0.2,
 * currency EUR, payment type CORE and CanEdit true. CheckPrices adds a default price for each of
 * seven products missing from ProductsPrices, so it must run before any code that expects those
 * entries. PonctualTransactions is created on first read, so its getter never returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using TWS_Constants;
using MongoDB.Bson.Serialization.Attributes;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace TWS_Database
{
    #region CCloudPayment
    [DataContract]
    [CTargetDatabase(ETwsDatabase.Payment)]
    [BsonIgnoreExtraElements]
    public class CCloudPayment : INotifyPropertyChanged
    {
        #region Private members
        private string _guid;
        private string _companyGuid;
        private string _containerGuid;
        private string _serverCloudGuid;
        private CPaymentContact _contactBilling;
        private CPaymentInfo _paymentInfo;
        /// <summary>
        /// Has no default list, so Invoices stays null until it is assigned.
        /// </summary>
        private List<int> _invoices;
        private DateTime _subsciptionDate;
        private double _tva = 0.2;
        private string _paymentWay;
        private string _paymentType = "CORE";
        private string _currency = "EUR";
        private bool _canEdit = true;
        /// <summary>
        /// Null until it is assigned or until CheckPrices creates it.
        /// </summary>
        private List<CPaymentPrice> _productsPrices;
        /// <summary>
        /// Null until PonctualTransactions is first read or set.
        /// </summary>
        private ObservableCollection<CPonctualTransaction> _ponctualTransactions;
        #endregion

        #region Public Members

        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get { return _guid; } set { _guid = value; RaisePropertyChanged("Guid"); } }
        [DataMember]
        public string CompanyGuid { get { return _companyGuid; } set { _companyGuid = value; RaisePropertyChanged("CompanyGuid"); } }
        [DataMember]
        public string ContainerGuid { get { return _containerGuid; } set { _containerGuid = value; RaisePropertyChanged("ContainerGuid"); } }
        [DataMember]
        public string ServerCloudGuid { get { return _serverCloudGuid; } set { _serverCloudGuid = value; RaisePropertyChanged("ServerCloudGuid"); } }
        [DataMember]
        public CPaymentContact ContactBilling { get { return _contactBilling; } set { _contactBilling = value; RaisePropertyChanged("ContactBilling"); } }
        [DataMember]
        public CPaymentInfo PaymentInfo { get { return _paymentInfo; } set { _paymentInfo = value; RaisePropertyChanged("PaymentInfo"); } }
        [DataMember]
        public List<int> Invoices { get { return _invoices; } set { _invoices = value; RaisePropertyChanged("Invoices"); } }
        [DataMember]
        public DateTime SubsciptionDate { get { return _subsciptionDate; } set { _subsciptionDate = value; RaisePropertyChanged("SubsciptionDate"); } }
        [DataMember]
        public double TVA { get { return _tva; } set { _tva = value; RaisePropertyChanged("TVA"); } }
        [DataMember]
        public string Currency { get { return _currency; } set { _currency = value; RaisePropertyChanged("Currency"); } }
        [DataMember]
        public string PaymentWay { get { return _paymentWay; } set { _paymentWay = value; RaisePropertyChanged("PaymentWay"); } }
        [DataMember]
        public string PaymentType { get { return _paymentType; } set { _paymentType = value; RaisePropertyChanged("PaymentType"); } }
        [DataMember]
        public bool CanEdit { get { return _canEdit; } set { _canEdit = value; RaisePropertyChanged("CanEdit"); } }
        [DataMember]
        public List<CPaymentPrice> ProductsPrices { get { return _productsPrices; } set { _productsPrices = value; RaisePropertyChanged("Prices"); } }
        [DataMember]
        public ObservableCollection<CPonctualTransaction> PonctualTransactions
        {
            get
            {
                // Creating the collection on first read means new objects, and deserialized
                // objects without this member, still return an empty collection; no change
                // notification is raised for this creation.
                if (_ponctualTransactions == null)
                {
                    _ponctualTransactions = new ObservableCollection<CPonctualTransaction>();
                }

                return _ponctualTransactions;
            }

            set
            {
                _ponctualTransactions = value;
                RaisePropertyChanged("PonctualTransactions");
            }
        }

        /// <summary>
        /// Add unset prices in case of old data
        /// </summary>
        public void CheckPrices()
        {
            // Writes the backing field directly, so no PropertyChanged is raised for
            // ProductsPrices, either here or for the additions below.
            if (_productsPrices == null)
            {
                _productsPrices = new List<CPaymentPrice>();
            }

            // Add missing prices            
            if (_productsPrices.Count(u => u.Product == EProducts.TWS_PRO) == 0)
            {
                // Each check counts the entries for one product and adds a default only when that
                // count is zero. Existing entries and their RealPrice values are therefore kept,
                // and a second call to CheckPrices adds nothing.
                _productsPrices.Add(new CPaymentPrice()
                {
                    Product = EProducts.TWS_PRO,
                    Designation = "TWS Pro",
                    RealPrice = 5d
                });
            }
            // Example: a list that holds only TWS_PRO at 7 keeps that entry, gains TWS_PRO_PLUS at
            // 2 here, then gains the five remaining defaults below, ending with seven entries.
            if (_productsPrices.Count(u => u.Product == EProducts.TWS_PRO_PLUS) == 0)
            {
                _productsPrices.Add(new CPaymentPrice()
                {
                    Product = EProducts.TWS_PRO_PLUS,
                    Designation = "TWS Pro+",
                    RealPrice = 2d
                });
            }

            if (_productsPrices.Count(u => u.Product == EProducts.TWS_SOFTPHONE) == 0)
            {
                _productsPrices.Add(new CPaymentPrice()
                {
                    Product = EProducts.TWS_SOFTPHONE,
                    Designation = "Option TWS Softphone",
                    RealPrice = 1d
                });
            }
            if (_productsPrices.Count(u => u.Product == EProducts.TWS_SAT) == 0)
            {
                _productsPrices.Add(new CPaymentPrice()
                {
                    Product = EProducts.TWS_SAT,
                    Designation = "TWS Smart Attendant",
                    RealPrice = 49d
                });
            }
            // User Monitoring
            if (_productsPrices.Count(u => u.Product == (EProducts.TWS_USER_MONITORING)) == 0)
            {
                _productsPrices.Add(new CPaymentPrice()
                {
                    Product = EProducts.TWS_USER_MONITORING,
                    Designation = "TWS User Monitoring",
                    RealPrice = 1d
                });
            }
            if (_productsPrices.Count(u => u.Product == (EProducts.TWS_LYNC)) == 0)
            {
                _productsPrices.Add(new CPaymentPrice()
                {
                    Product = EProducts.TWS_LYNC,
                    Designation = "TWS for Skype for Business",
                    RealPrice = 5d
                });
            }

            // A product that already appears more than once is left as it is. Any null entry in
            // the list makes these lambdas throw a NullReferenceException when they read
            // u.Product.
            if (_productsPrices.Count(u => u.Product == (EProducts.TWS_API)) == 0)
            {
                _productsPrices.Add(new CPaymentPrice()
                {
                    Product = EProducts.TWS_API,
                    Designation = "TWS Api Key",
                    RealPrice = 29d
                });
            }



        }

        #endregion

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

    }
    #endregion
}

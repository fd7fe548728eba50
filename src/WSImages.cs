/*
 * Client proxy for a SOAP image service with two operations: fetch one image's bytes by name and
 * list the image names. Each operation has a blocking method that calls the base class's Invoke,
 * plus a Begin/End pair that starts the same request with BeginInvoke and collects its reply with
 * EndInvoke. The base class serializes the arguments and posts them to the Url set in the
 * constructor.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

[DebuggerStepThrough]
[WebServiceBinding(Name = "WSImagesSoap", Namespace = "http://tempuri.org/")]
[DesignerCategory("code")]
public class WSImages : SoapHttpClientProtocol
{
    public WSImages()
    {
        this.Url = "http://imageservice.example/ws./wsimages.asmx";
    }

    /// <summary>
    /// The SoapAction, namespaces and wrapped literal style must match the service's contract,
    /// since the base class builds the request envelope from them.
    /// </summary>
    [SoapDocumentMethod("http://tempuri.org/GetImage", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    [return: XmlElement(DataType = "base64Binary")]
    public byte[] GetImage(string imgName)
    {
        object[] results = this.Invoke("GetImage", new object[] { imgName });
        // Invoke returns the reply's values in order, and slot 0 holds the operation's return
        // value.
        return (byte[])results[0];
    }

    public IAsyncResult BeginGetImage(string imgName, AsyncCallback callback, object asyncState)
    {
        return this.BeginInvoke("GetImage", new object[] { imgName }, callback, asyncState);
    }

    /// <summary>
    /// Takes the IAsyncResult returned by BeginGetImage, and EndInvoke waits for the reply if it
    /// has not yet arrived.
    /// </summary>
    public byte[] EndGetImage(IAsyncResult asyncResult)
    {
        object[] results = this.EndInvoke(asyncResult);
        return (byte[])results[0];
    }

    [SoapDocumentMethod("http://tempuri.org/ListImages", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public string[] ListImages()
    {
        // The array is empty because ListImages sends no parameters.
        object[] results = this.Invoke("ListImages", new object[0]);
        return (string[])results[0];
    }

    public IAsyncResult BeginListImages(AsyncCallback callback, object asyncState)
    {
        return this.BeginInvoke("ListImages", new object[0], callback, asyncState);
    }

    public string[] EndListImages(IAsyncResult asyncResult)
    {
        object[] results = this.EndInvoke(asyncResult);
        return (string[])results[0];
    }
}

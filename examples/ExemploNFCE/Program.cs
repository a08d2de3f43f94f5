// Calls the NFC-e library as an ERP would. Start the stand-in first and set NFCE_URL_PRODUCAO and
// NFCE_URL_HOMOLOGACAO (see README).
using System;
using IntegradorNFCE;

string dadosIntegrador = "{\"CnpjContribuinte\":\"11222333000181\",\"InscricaoEstadualContribuinte\":\"123456789\","
    + "\"CnpjSoftwarehouse\":\"44555666000199\",\"SoftwarehouseKey\":\"chave-softwarehouse\"}";

Console.WriteLine("HNfeStatusServico2Soap12:");
Console.WriteLine(MetodosNFCEHomologacao.HNfeStatusServico2Soap12("<consStatServ/>", "1", "ID-1", "4.00", "35", dadosIntegrador));

Console.WriteLine("NfeAutorizacaoLote12:");
Console.WriteLine(MetodosNFCEProducao.NfeAutorizacaoLote12("<enviNFe/>", "ID-2", "4.00", "35", "123", "2026-12-13T10:00:00-03:00", "10.50", dadosIntegrador, "2"));

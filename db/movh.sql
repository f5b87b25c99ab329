-- Tenant base (movh): plain MariaDB DDL, one CREATE TABLE per table that BrameTia.NordeVik.DadosEntities,
-- DraleRio.Models.DadosEntities, ProdContext, PessoaContext, MShipContext and AguaContext map, with the union of
-- their columns. A NOT NULL column that one of them does not map gets a default.

CREATE TABLE `ConfigSiteApp` (
  `idConfigSiteApp` int NOT NULL AUTO_INCREMENT,
  `codigoMun` varchar(7) NOT NULL DEFAULT 2800308,
  `emailPadrao` varchar(200) NULL,
  `info1` longtext NULL,
  `info2` longtext NULL,
  `info3` longtext NULL,
  `latitude` decimal(20,10) NULL,
  `longitude` decimal(20,10) NULL,
  `municipio` varchar(60) NOT NULL DEFAULT 'Aracaju',
  `sendSMS` tinyint(1) NOT NULL,
  `sendSMS2` tinyint(1) NOT NULL,
  `sendSMS3` tinyint(1) NOT NULL,
  `sendSMS4` tinyint(1) NOT NULL,
  `sendSMS5` tinyint(1) NOT NULL,
  `smsPadrao` varchar(200) NULL,
  `take` int NOT NULL DEFAULT 50,
  `texto1` longtext NULL,
  `texto2` longtext NULL,
  `texto3` longtext NULL,
  `texto4` longtext NULL,
  `tipoCompressaoImg` int NOT NULL,
  `tipoCompressaoVideo` int NOT NULL,
  PRIMARY KEY (`idConfigSiteApp`)
);

CREATE TABLE `EmaisEnviados` (
  `idEmaisEnviados` int NOT NULL AUTO_INCREMENT,
  `assunto` longtext NULL,
  `comAnexo` tinyint(1) NOT NULL,
  `dataEnvio` datetime NULL,
  `de` varchar(20) NULL,
  `descricao` varchar(200) NULL,
  `erro` longtext NULL,
  `mensagem` longtext NULL,
  `ok` tinyint(1) NOT NULL DEFAULT 1,
  `para` varchar(200) NULL,
  PRIMARY KEY (`idEmaisEnviados`)
);

CREATE TABLE `MensagemHome` (
  `idMensagemHome` int NOT NULL AUTO_INCREMENT,
  `tamanhoMinhatura` bigint NULL,
  `tamanho` bigint NULL,
  `corFonte` varchar(50) NOT NULL DEFAULT 'Black',
  `corFundo` varchar(50) NOT NULL DEFAULT 'White',
  `dataFim` datetime NULL,
  `dataInicio` datetime NULL,
  `grupo1` varchar(200) NULL,
  `grupo2` varchar(200) NULL,
  `grupo3` varchar(200) NULL,
  `idu` varchar(50) NULL,
  `imagem` longblob NULL,
  `invisivel` tinyint(1) NOT NULL DEFAULT 0,
  `lixo` tinyint(1) NOT NULL DEFAULT 0,
  `mensagem` longtext NOT NULL DEFAULT '',
  `nomeUsuarios` longtext NULL,
  `padrao` tinyint(1) NOT NULL DEFAULT 0,
  `padrao2` tinyint(1) NOT NULL DEFAULT 0,
  `pessoa` longtext NULL,
  `qrcode` varchar(200) NULL,
  PRIMARY KEY (`idMensagemHome`)
);

CREATE TABLE `Situacao` (
  `idSituacao` int NOT NULL,
  `bloqueado` tinyint(1) NOT NULL DEFAULT 0,
  `corFonte` varchar(50) NOT NULL DEFAULT 'Black',
  `corFundo` varchar(50) NOT NULL DEFAULT 'White',
  `descricao` varchar(50) NOT NULL DEFAULT '',
  PRIMARY KEY (`idSituacao`)
);

CREATE TABLE `StatusOrdemServico` (
  `idStatusOrdemServico` int NOT NULL AUTO_INCREMENT,
  `cancelaOS` tinyint(1) NOT NULL DEFAULT 0,
  `corFonte` varchar(50) NOT NULL DEFAULT 'Black',
  `corFundo` varchar(50) NOT NULL DEFAULT 'White',
  `descricao` varchar(200) NOT NULL,
  `etapaContrato` tinyint(1) NOT NULL DEFAULT 0,
  `fechaOS` tinyint(1) NOT NULL,
  `posicaoData` int NULL,
  `sendEmail` tinyint(1) NOT NULL DEFAULT 0,
  `sendSMS` tinyint(1) NOT NULL DEFAULT 0,
  `sendWhats` tinyint(1) NOT NULL DEFAULT 0,
  `textoEmail` longtext NULL,
  `textoSMS` longtext NULL,
  `textoWhats` longtext NULL,
  PRIMARY KEY (`idStatusOrdemServico`)
);

CREATE TABLE `Suporte` (
  `idSuporte` int NOT NULL AUTO_INCREMENT,
  `ativo` tinyint(1) NOT NULL DEFAULT 1,
  `dataFim` datetime NULL,
  `dataInicio` datetime NULL,
  `descricao` varchar(200) NULL,
  `forma` varchar(200) NULL,
  `pessoa` varchar(200) NULL,
  PRIMARY KEY (`idSuporte`)
);

CREATE TABLE `UF` (
  `codigoUF` varchar(2) NOT NULL,
  `nome` varchar(60) NULL,
  `codigoPais` varchar(5) NULL,
  `codigo` varchar(5) NULL,
  `fcp` decimal(20,10) NULL,
  `aliquotaInterna` decimal(20,10) NULL,
  `aliquotaInterestadual` decimal(20,10) NULL,
  PRIMARY KEY (`codigoUF`)
);

CREATE TABLE `Municipios` (
  `codigoMunicipio` varchar(7) NOT NULL,
  `nome` longtext NULL,
  `codigoUF` longtext NULL,
  PRIMARY KEY (`codigoMunicipio`)
);

CREATE TABLE `Pessoa` (
  `idPessoa` int NOT NULL AUTO_INCREMENT,
  `nome` longtext NOT NULL DEFAULT '',
  `dataCadastro` datetime NOT NULL DEFAULT '1900-01-01',
  `idSituacao` int NOT NULL DEFAULT 1,
  `observacao` longtext NULL,
  `inscricaoEstadual` bigint NULL,
  `logradouro` longtext NULL,
  `complemento` longtext NULL,
  `numero` longtext NULL,
  `bairro` longtext NULL,
  `codigoUF` longtext NULL,
  `codigoMunicipio` varchar(7) NULL,
  `telefone` longtext NULL,
  `telefone2` varchar(20) NULL,
  `fax` varchar(20) NULL,
  `email` longtext NULL,
  `isentaContribuicao` tinyint(1) NULL,
  `cep` longtext NULL,
  `pontoReferencia` longtext NULL,
  `celular` longtext NULL,
  `messenger` varchar(200) NULL,
  `facebook` varchar(200) NULL,
  `codigoPais` varchar(5) NULL,
  `codigoRegimeTributario` int NULL,
  `cnaeFiscal` varchar(50) NULL,
  `recebeMerchan` tinyint(1) NOT NULL DEFAULT 0,
  `limiteCredito` decimal(20,10) NOT NULL DEFAULT 0,
  `diaVencimento` int NULL,
  `dataUltUpdate` datetime NULL,
  `codigoProdutoPadrao` varchar(50) NULL,
  `obsMotivo` longtext NULL,
  `filiacao` varchar(200) NULL,
  `acreDescAutomatico` decimal(20,10) NOT NULL DEFAULT 0,
  `tipoAcreDesc` tinyint(1) NOT NULL DEFAULT 0,
  `codProd1` varchar(60) NULL,
  `valorProd1` decimal(20,10) NULL,
  `codProd2` varchar(60) NULL,
  `valorProd2` decimal(20,10) NULL,
  `codProd3` varchar(60) NULL,
  `valorProd3` decimal(20,10) NULL,
  `codProd4` varchar(60) NULL,
  `valorProd4` decimal(20,10) NULL,
  `codProd5` varchar(60) NULL,
  `valorProd5` decimal(20,10) NULL,
  `codProd6` varchar(60) NULL,
  `valorProd6` decimal(20,10) NULL,
  `operador` varchar(200) NULL,
  `apelido` varchar(200) NULL,
  `creditarPessoa` tinyint(1) NOT NULL DEFAULT 0,
  `idEstrangeiro` varchar(20) NULL,
  `iest` varchar(20) NULL,
  `importada` tinyint(1) NOT NULL DEFAULT 0,
  `func` tinyint(1) NOT NULL DEFAULT 0,
  `forn` tinyint(1) NOT NULL DEFAULT 0,
  `transp` tinyint(1) NOT NULL DEFAULT 0,
  `cont` tinyint(1) NOT NULL DEFAULT 0,
  `whatsMessenger` varchar(50) NULL,
  `empEmit` tinyint(1) NOT NULL DEFAULT 0,
  `idVendedor` int NULL,
  `idResponsavel` int NULL,
  `idGruposPessoa` int NULL,
  `idPlanosPessoa` int NULL,
  `idFichasTreino` int NULL,
  `bloquearAcesso` tinyint(1) NOT NULL DEFAULT 0,
  `enfermidade` varchar(200) NULL,
  `medicacao` varchar(200) NULL,
  `alergia` varchar(200) NULL,
  `emergenciaLevarPara` varchar(200) NULL,
  `planoSaude` varchar(200) NULL,
  `paiFoneRes` varchar(30) NULL,
  `maeFoneRes` varchar(30) NULL,
  `responsavelFoneRes` varchar(30) NULL,
  `paiFoneCom` varchar(30) NULL,
  `maeFoneCom` varchar(30) NULL,
  `responsavelFoneCom` varchar(30) NULL,
  `paiEMail` varchar(200) NULL,
  `maeEmail` varchar(200) NULL,
  `responsavelEMail` varchar(200) NULL,
  `digital1` varchar(300) NULL,
  `digital2` varchar(300) NULL,
  `digital3` varchar(300) NULL,
  `digital4` varchar(300) NULL,
  `digital5` varchar(300) NULL,
  `senhaAcesso` varchar(300) NULL,
  `cartaoAcesso` varchar(300) NULL,
  `usuarioAcesso` varchar(300) NULL,
  `idTipoIE` int NULL,
  `dataTolerancia` datetime NULL,
  `idDevices` int NULL,
  `dataUltCompra` datetime NULL,
  `pessoaRMA` tinyint(1) NOT NULL DEFAULT 0,
  `sinaliza` tinyint(1) NOT NULL DEFAULT 0,
  `valorUltSinaliza` decimal(20,10) NOT NULL DEFAULT 0,
  `exFunc` tinyint(1) NOT NULL DEFAULT 0,
  `adm` tinyint(1) NOT NULL DEFAULT 0,
  `app` tinyint(1) NOT NULL DEFAULT 0,
  `enviarSMS` tinyint(1) NOT NULL DEFAULT 0,
  `naoExibirNasBuscas` tinyint(1) NOT NULL DEFAULT 0,
  `querReceberSMS` tinyint(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (`idPessoa`)
);

CREATE TABLE `LogErrosAlertas` (
  `idLogErrosAlertas` int NOT NULL AUTO_INCREMENT,
  `data` datetime NULL,
  `detalhes` text NULL,
  `erro` text NULL,
  `hostName` text NULL,
  `id1` int NULL,
  `id2` int NULL,
  `idPessoa` int NULL,
  `idTipoErroAlerta` int NULL,
  `requestHost` text NULL,
  `stackTrace` text NULL,
  `tratado` tinyint(1) NOT NULL,
  `uri` text NULL,
  PRIMARY KEY (`idLogErrosAlertas`)
);

CREATE TABLE `OrdemServico` (
  `idOrdemServico` int NOT NULL AUTO_INCREMENT,
  `bairro` varchar(60) NULL,
  `bairroRef` varchar(60) NULL,
  `cep` varchar(50) NULL,
  `cepRef` varchar(50) NULL,
  `codigoMunicipio` varchar(7) NULL,
  `codigoMunicipioRef` varchar(7) NULL,
  `codigoUF` varchar(2) NULL,
  `codigoUFRef` varchar(2) NULL,
  `complemento` varchar(60) NULL,
  `complementoRef` varchar(60) NULL,
  `dataAbertura` datetime NULL,
  `dataAgendamento` datetime NULL,
  `dataConcluido` datetime NULL,
  `dataEntregue` datetime NULL,
  `dataExec1` datetime NULL,
  `dataExec10` datetime NULL,
  `dataExec2` datetime NULL,
  `dataExec3` datetime NULL,
  `dataExec4` datetime NULL,
  `dataExec5` datetime NULL,
  `dataExec6` datetime NULL,
  `dataExec7` datetime NULL,
  `dataExec8` datetime NULL,
  `dataExec9` datetime NULL,
  `dataNovaOS` datetime NULL,
  `dataRef1` datetime NULL,
  `dataRef10` datetime NULL,
  `dataRef2` datetime NULL,
  `dataRef3` datetime NULL,
  `dataRef4` datetime NULL,
  `dataRef5` datetime NULL,
  `dataRef6` datetime NULL,
  `dataRef7` datetime NULL,
  `dataRef8` datetime NULL,
  `dataRef9` datetime NULL,
  `dataValidadeContrato` datetime NULL,
  `desconto` decimal(20,10) NULL,
  `descricao` varchar(200) NULL,
  `descricaoMais` longtext NULL,
  `descricaoMais2` longtext NULL,
  `descricaoOcorrencia` text NULL,
  `descricaoPontuacao` longtext NULL,
  `descricaoRef` varchar(200) NULL,
  `externa` tinyint(1) NOT NULL DEFAULT 0,
  `faturada` tinyint(1) NOT NULL DEFAULT 0,
  `garantia` int NULL,
  `idAnalistaInicial` int NULL,
  `idAnimais` int NULL,
  `idCupomFiscalVenda` int NULL,
  `idDestinatario` int NULL,
  `idDevices` int NULL,
  `idDevolucoes` int NULL,
  `idECF` int NULL,
  `idFormaPagamento` int NULL,
  `idPessoaRecebeu` int NULL,
  `idPreVendas` int NULL,
  `idRequisicao` int NULL,
  `idSatisfacaoOrdemServico` int NULL,
  `idStatusOrdemServico` int NOT NULL DEFAULT 0,
  `idTipoOS` int NULL,
  `idVeiculos` int NULL,
  `idVendedor` int NULL,
  `identManual` varchar(50) NULL,
  `idu` varchar(50) NULL,
  `lixo` tinyint(1) NOT NULL DEFAULT 0,
  `logAcoes` text NULL,
  `logradouro` varchar(60) NULL,
  `logradouroRef` varchar(60) NULL,
  `manutencao` tinyint(1) NOT NULL DEFAULT 0,
  `motivoCancelamento` longtext NULL,
  `numero` varchar(60) NULL,
  `numeroFotos` int NOT NULL DEFAULT 0,
  `numeroRef` varchar(60) NULL,
  `obsInterna` longtext NULL,
  `obsSatisfacao` text NULL,
  `observacao` text NULL,
  `operador` varchar(200) NULL,
  `pagamentoParcial` tinyint(1) NOT NULL DEFAULT 0,
  `parcelas` int NULL,
  `pessoaContato` varchar(200) NULL,
  `pontoReferencia` varchar(200) NULL,
  `pontoReferenciaRef` varchar(200) NULL,
  `pontuacao` int NULL,
  `prazo` int NULL,
  `prazoRef1` int NULL,
  `prazoRef10` int NULL,
  `prazoRef2` int NULL,
  `prazoRef3` int NULL,
  `prazoRef4` int NULL,
  `prazoRef5` int NULL,
  `prazoRef6` int NULL,
  `prazoRef7` int NULL,
  `prazoRef8` int NULL,
  `prazoRef9` int NULL,
  `reunioes` int NULL,
  `status1` tinyint(1) NOT NULL DEFAULT 0,
  `status10` tinyint(1) NOT NULL DEFAULT 0,
  `status2` tinyint(1) NOT NULL DEFAULT 0,
  `status3` tinyint(1) NOT NULL DEFAULT 0,
  `status4` tinyint(1) NOT NULL DEFAULT 0,
  `status5` tinyint(1) NOT NULL DEFAULT 0,
  `status6` tinyint(1) NOT NULL DEFAULT 0,
  `status7` tinyint(1) NOT NULL DEFAULT 0,
  `status8` tinyint(1) NOT NULL DEFAULT 0,
  `status9` tinyint(1) NOT NULL DEFAULT 0,
  `telefone` varchar(60) NULL,
  `valor` decimal(20,10) NOT NULL DEFAULT 0,
  `valor2` decimal(20,10) NULL,
  `valorEntrada` decimal(20,10) NULL,
  `valorProd` decimal(20,10) NULL,
  `valorServ` decimal(20,10) NULL,
  `visitas` int NULL,
  `visitasExtras` int NULL,
  `quantEntrada` int NULL,
  PRIMARY KEY (`idOrdemServico`)
);

CREATE TABLE `PessoaDispositivos` (
  `idPessoaDispositivos` int NOT NULL AUTO_INCREMENT,
  `dataToken` datetime NULL,
  `idPessoa` int NOT NULL,
  `inativa` tinyint(1) NOT NULL,
  `info1` varchar(50) NULL,
  `info2` varchar(50) NULL,
  `info3` varchar(50) NULL,
  `token` varchar(300) NULL,
  PRIMARY KEY (`idPessoaDispositivos`)
);

CREATE TABLE `PessoaFisica` (
  `idPessoaFisica` int NOT NULL,
  `codigoEstadoCivil` int NULL,
  `codigoSexo` int NULL,
  `cpf` bigint NULL,
  `dataNascimento` datetime NULL,
  `dataUltUpdate` datetime NULL,
  `diaNascimento` int NULL,
  `mesNascimento` int NULL,
  `rg` bigint NULL,
  `tipoRG` varchar(20) NULL,
  PRIMARY KEY (`idPessoaFisica`)
);

CREATE TABLE `PessoaJuridica` (
  `idPessoaJuridica` int NOT NULL,
  `cnpj` bigint NULL,
  `dataUltUpdate` datetime NULL,
  `inscricaoMunicipal` varchar(20) NULL,
  `nomeFantasia` longtext NULL,
  `pessoaContato` longtext NULL,
  PRIMARY KEY (`idPessoaJuridica`)
);

CREATE TABLE `ImagensOS` (
  `idImagensOS` int NOT NULL AUTO_INCREMENT,
  `tamanhoMinhatura` bigint NULL,
  `tamanho` bigint NULL,
  `dataFoto` datetime NULL,
  `descricao` longtext NULL,
  `foto` longblob NULL,
  `idAnalista` int NULL,
  `idOS` int NULL,
  `idOSGenerica` int NULL,
  `idu` varchar(50) NULL,
  `iduOS` varchar(50) NULL,
  `iduOSGenerica` varchar(50) NULL,
  `iduSolucao` varchar(50) NULL,
  `invisivel` tinyint(1) NOT NULL,
  `lixo` tinyint(1) NOT NULL,
  `nomePasta` longtext NULL,
  `observacao` longtext NULL,
  `padrao` tinyint(1) NOT NULL,
  `pathFisico` varchar(200) NULL,
  `titulo` varchar(200) NULL,
  PRIMARY KEY (`idImagensOS`)
);

CREATE TABLE `PessoasOrdemServico` (
  `idPessoasOrdemServico` int NOT NULL AUTO_INCREMENT,
  `auto` tinyint(1) NOT NULL,
  `idOrdemServico` int NOT NULL,
  `idPessoa` int NOT NULL,
  `naoParticipou` tinyint(1) NOT NULL,
  `nome` varchar(200) NULL,
  `obs` varchar(200) NULL,
  `percentual` decimal(20,10) NULL,
  `sendEMail` tinyint(1) NOT NULL,
  `sendSMS` tinyint(1) NOT NULL,
  `setor` varchar(200) NULL,
  `usuario` varchar(200) NULL,
  PRIMARY KEY (`idPessoasOrdemServico`)
);

CREATE TABLE `SolucoesOrdemServico` (
  `idSolucoesOrdemServico` int NOT NULL AUTO_INCREMENT,
  `analise` text NULL,
  `data` datetime NULL,
  `descricao` varchar(200) NULL,
  `idAnalista` int NULL,
  `idDevices` int NULL,
  `idOrdemServico` int NOT NULL DEFAULT 0,
  `idu` varchar(50) NULL,
  `lixo` tinyint(1) NOT NULL DEFAULT 0,
  `valor` decimal(20,10) NULL,
  PRIMARY KEY (`idSolucoesOrdemServico`)
);

CREATE TABLE `Acao` (
  `IdAcao` int NOT NULL AUTO_INCREMENT,
  `DataAcao` datetime(6) NULL,
  `IduEntidade` longtext NULL,
  `Entidade` int NOT NULL,
  `acao` int NOT NULL,
  `Aviso` longtext NULL,
  `AvisoErro` longtext NULL,
  PRIMARY KEY (`IdAcao`)
);

CREATE TABLE `AcessoCuponsAju` (
  `IdAcessoCuponsAju` int NOT NULL AUTO_INCREMENT,
  `Usuario` longtext NULL,
  `Senha` longtext NULL,
  `EnderecoApi` longtext NULL,
  `IdGlobal` int NOT NULL,
  `EnderecoFidelizaAju` longtext NULL,
  PRIMARY KEY (`IdAcessoCuponsAju`)
);

CREATE TABLE `ArquivosApp` (
  `IdArquivosApp` int NOT NULL AUTO_INCREMENT,
  `DataAtualizacao` datetime(6) NOT NULL,
  `Descricao` longtext NULL,
  `Ativo` tinyint(1) NULL,
  `ComandoExecucao` longtext NULL,
  PRIMARY KEY (`IdArquivosApp`)
);

CREATE TABLE `aspnet_Applications` (
  `ApplicationId` char(36) NOT NULL,
  `ApplicationName` longtext NULL,
  `LoweredApplicationName` longtext NULL,
  `Description` longtext NULL,
  PRIMARY KEY (`ApplicationId`)
);

CREATE TABLE `AuditoriaExterna` (
  `IdAuditoriaExterna` int NOT NULL AUTO_INCREMENT,
  `Nome` longtext NULL,
  `IdLoja` longtext NULL,
  `NomeLoja` longblob NULL,
  `WebService` longtext NULL,
  `IdLojaTeste` longtext NULL,
  `NomeLojaTeste` longtext NULL,
  `WebServiceTeste` longtext NULL,
  `UltCodigoUsado` int NULL,
  `UltCodigoUsadoTeste` int NULL,
  `Inativa` tinyint(1) NOT NULL,
  `TipoAuditor` int NOT NULL,
  `DataInicio` datetime(6) NULL,
  PRIMARY KEY (`IdAuditoriaExterna`)
);

CREATE TABLE `Bairros` (
  `IdBairros` int NOT NULL AUTO_INCREMENT,
  `Nome` longtext NULL,
  `Taxa1` decimal(65,30) NULL,
  `Taxa2` decimal(65,30) NULL,
  `Taxa3` decimal(65,30) NULL,
  PRIMARY KEY (`IdBairros`)
);

CREATE TABLE `CategoriaPagamento` (
  `IdCategoriasPagamento` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NOT NULL DEFAULT '',
  `usaParcelaMinima` tinyint(1) NOT NULL DEFAULT 0,
  `maxParcelamento` tinyint unsigned NOT NULL DEFAULT 0,
  `valorParcelaMinima` decimal(15,2) NOT NULL DEFAULT 0,
  `descontoMinimo` decimal(15,2) NOT NULL DEFAULT 0,
  `descontoMedio` decimal(15,2) NOT NULL DEFAULT 0,
  `descontoMaximo` decimal(15,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (`IdCategoriasPagamento`)
);

CREATE TABLE `Categorias` (
  `IdCategorias` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NOT NULL DEFAULT '',
  `CorFonte` longtext NULL DEFAULT 'Black',
  `CorFundo` longtext NULL DEFAULT 'White',
  `iduImg` varchar(50) NULL,
  PRIMARY KEY (`IdCategorias`)
);

CREATE TABLE `Cest` (
  `IdCest` int NOT NULL AUTO_INCREMENT,
  `Ncm` longtext NULL,
  `cest` longtext NULL,
  `Descricao` longtext NULL,
  PRIMARY KEY (`IdCest`)
);

CREATE TABLE `Cfop` (
  `CodigoCfop` int NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (`CodigoCfop`)
);

CREATE TABLE `ComposicaoProdutos` (
  `IdComposicaoProdutos` int NOT NULL AUTO_INCREMENT,
  `idProdutos` int NOT NULL DEFAULT 0,
  `quantidade` decimal(20,10) NOT NULL DEFAULT 1,
  `valorUnitario` decimal(20,10) NOT NULL DEFAULT 0,
  `idProdutosOrigem` int NOT NULL DEFAULT 0,
  `valorCusto` decimal(20,10) NOT NULL DEFAULT 0,
  `valorAtacado` decimal(20,10) NOT NULL DEFAULT 0,
  `valorPromocional` decimal(20,10) NOT NULL DEFAULT 0,
  `codigoProduto` varchar(60) NULL,
  `codigoProdutoOrigem` varchar(60) NULL,
  `descricaoProduto` varchar(120) NULL,
  PRIMARY KEY (`IdComposicaoProdutos`)
);

CREATE TABLE `ConfigTef` (
  `IdConfigTef` int NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (`IdConfigTef`)
);

CREATE TABLE `ContasPagar` (
  `IdContasPagar` int NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (`IdContasPagar`)
);

CREATE TABLE `Cores` (
  `IdCores` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NULL,
  `CorFonte` longtext NULL,
  `CorFundo` longtext NULL,
  PRIMARY KEY (`IdCores`)
);

CREATE TABLE `Departamentos` (
  `IdDepartamentos` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NOT NULL DEFAULT '',
  `CorFonte` longtext NULL DEFAULT 'Black',
  `CorFundo` longtext NULL DEFAULT 'White',
  `IduImg` longtext NULL,
  PRIMARY KEY (`IdDepartamentos`)
);

CREATE TABLE `DestinoNfe` (
  `IdDestinoNfe` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NULL,
  PRIMARY KEY (`IdDestinoNfe`)
);

CREATE TABLE `Devices` (
  `IdDevices` int NOT NULL AUTO_INCREMENT,
  `NomeMaquina` longtext NULL,
  `Os` longtext NULL,
  `DataCriacao` datetime(6) NULL,
  `DataUltimoAcesso` datetime(6) NULL,
  `HdInfo` longtext NULL,
  `CpuInfo` longtext NULL,
  `UsuarioLogadoSo` longtext NULL,
  PRIMARY KEY (`IdDevices`)
);

CREATE TABLE `DicasHome` (
  `IdDicasHome` int NOT NULL AUTO_INCREMENT,
  `CorFonte` longtext NULL,
  `CorFundo` longtext NULL,
  `Mensagem` longtext NULL,
  `Imagem` longblob NULL,
  `Titulo` longtext NULL,
  `TituloFonte` int NOT NULL,
  `MensagemFonte` int NOT NULL,
  PRIMARY KEY (`IdDicasHome`)
);

CREATE TABLE `DinheiroCupomControle` (
  `IdDinheiroCupomControle` int NOT NULL AUTO_INCREMENT,
  `SaldoDinheiroCupom` decimal(65,30) NOT NULL,
  `SaldoCartaoCupom` decimal(65,30) NOT NULL,
  `SaldoSemCupomDinheiro` decimal(65,30) NOT NULL,
  `SaldoSemCupomCartao` decimal(65,30) NOT NULL,
  `Saldo` decimal(65,30) NOT NULL,
  `LimiteDiario` decimal(65,30) NOT NULL,
  `LimiteMensal` decimal(65,30) NOT NULL,
  `LimiteAnual` decimal(65,30) NOT NULL,
  `SaldoCartaoAno` decimal(65,30) NOT NULL,
  `SaldoDinheiroAno` decimal(65,30) NOT NULL,
  `SaldoSemCupomAno` decimal(65,30) NOT NULL,
  `Mes` int NOT NULL,
  `Ano` int NOT NULL,
  `Turno1` int NOT NULL,
  `Turno2` int NOT NULL,
  PRIMARY KEY (`IdDinheiroCupomControle`)
);

CREATE TABLE `Ecf` (
  `IdEcf` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NULL,
  PRIMARY KEY (`IdEcf`)
);

CREATE TABLE `EmpresaSinc` (
  `IdEmpresaSinc` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NULL,
  `StringConexao` longtext NULL,
  PRIMARY KEY (`IdEmpresaSinc`)
);

CREATE TABLE `Enderecos` (
  `IdEnderecos` int NOT NULL AUTO_INCREMENT,
  `IdPessoa` int NOT NULL,
  `Descricao` longtext NULL,
  `Ativo` tinyint(1) NULL,
  PRIMARY KEY (`IdEnderecos`)
);

CREATE TABLE `EstadoCivil` (
  `CodigoEstadoCivil` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NULL,
  PRIMARY KEY (`CodigoEstadoCivil`)
);

CREATE TABLE `Fabricantes` (
  `IdFabricantes` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NULL,
  `CorFonte` longtext NULL,
  `CorFundo` longtext NULL,
  PRIMARY KEY (`IdFabricantes`)
);

CREATE TABLE `FinalidadeProdutos` (
  `IdFinalidadeProdutos` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NULL,
  PRIMARY KEY (`IdFinalidadeProdutos`)
);

CREATE TABLE `GarantiasProd` (
  `IdGarantiasProd` int NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (`IdGarantiasProd`)
);

CREATE TABLE `GrupoFormaPagamento` (
  `IdGrupoFormaPagamento` int NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (`IdGrupoFormaPagamento`)
);

CREATE TABLE `GruposPessoa` (
  `IdGruposPessoa` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NULL,
  PRIMARY KEY (`IdGruposPessoa`)
);

CREATE TABLE `ImpNaoFiscais` (
  `IdImpNaoFiscais` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NULL,
  PRIMARY KEY (`IdImpNaoFiscais`)
);

CREATE TABLE `InfoSoftware` (
  `IdInfoSoftware` int NOT NULL AUTO_INCREMENT,
  `DenominacaoEmpresa` longtext NULL,
  PRIMARY KEY (`IdInfoSoftware`)
);

CREATE TABLE `Marcas` (
  `IdMarcas` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NULL,
  `CorFonte` longtext NULL,
  `CorFundo` longtext NULL,
  PRIMARY KEY (`IdMarcas`)
);

CREATE TABLE `ModalidadeBaseCalculoIcms` (
  `CodigoModalidadeBaseCalculoIcms` int NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (`CodigoModalidadeBaseCalculoIcms`)
);

CREATE TABLE `Modelos` (
  `IdModelos` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NULL,
  `CorFonte` longtext NULL,
  `CorFundo` longtext NULL,
  PRIMARY KEY (`IdModelos`)
);

CREATE TABLE `Modulo` (
  `IdModulo` int NOT NULL AUTO_INCREMENT,
  `AtualizacaoCritica` datetime(6) NULL,
  `Bloqueado` tinyint(1) NOT NULL,
  `MensagemBloqueio` longtext NULL,
  `CorMensagemBloqueio` longtext NULL,
  PRIMARY KEY (`IdModulo`)
);

CREATE TABLE `MotivoDesoneracaoIcms` (
  `CodigoMotivoDesoneracao` int NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (`CodigoMotivoDesoneracao`)
);

CREATE TABLE `Ncm` (
  `CodigoNcm` varchar(255) NOT NULL,
  `Descricao` longtext NULL,
  `ImpostoIbpt` decimal(65,30) NULL,
  `ImpostoIbpt2` decimal(65,30) NULL,
  `Cest` longtext NULL,
  `DataUltUpdate` datetime(6) NULL,
  PRIMARY KEY (`CodigoNcm`)
);

CREATE TABLE `OrigemIcms` (
  `IdOrigemIcms` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NULL,
  PRIMARY KEY (`IdOrigemIcms`)
);

CREATE TABLE `Paises` (
  `CodigoPais` varchar(255) NOT NULL,
  `nome` varchar(60) NULL,
  PRIMARY KEY (`CodigoPais`)
);

CREATE TABLE `ParametrizacaoPreco` (
  `IdParametrizacaoPreco` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NULL,
  PRIMARY KEY (`IdParametrizacaoPreco`)
);

CREATE TABLE `PessoaImagens` (
  `IdPessoaImagens` int NOT NULL AUTO_INCREMENT,
  `IdPessoa` int NOT NULL,
  `Padrao` tinyint(1) NOT NULL,
  PRIMARY KEY (`IdPessoaImagens`)
);

CREATE TABLE `ProdutosFornecedores` (
  `IdProdutosFornecedores` int NOT NULL AUTO_INCREMENT,
  `IdProdutos` int NOT NULL,
  PRIMARY KEY (`IdProdutosFornecedores`)
);

CREATE TABLE `ProdutosImagens` (
  `IdProdutosImagens` int NOT NULL AUTO_INCREMENT,
  `IdProdutosBase` int NOT NULL,
  `Padrao` tinyint(1) NOT NULL,
  PRIMARY KEY (`IdProdutosImagens`)
);

CREATE TABLE `Racas` (
  `IdRacas` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NULL,
  PRIMARY KEY (`IdRacas`)
);

CREATE TABLE `RegimeTributario` (
  `CodigoRegimeTributario` int NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (`CodigoRegimeTributario`)
);

CREATE TABLE `RegimeTributarioProd` (
  `CodigoRegimeTributarioProd` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NULL,
  PRIMARY KEY (`CodigoRegimeTributarioProd`)
);

CREATE TABLE `RelacaoReducoesZ` (
  `IdRelacaoReducoesZ` int NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (`IdRelacaoReducoesZ`)
);

CREATE TABLE `Setores` (
  `IdSetores` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NULL,
  PRIMARY KEY (`IdSetores`)
);

CREATE TABLE `Sexo` (
  `CodigoSexo` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NULL,
  PRIMARY KEY (`CodigoSexo`)
);

CREATE TABLE `SituacaoTributariaEcf` (
  `CodigoSituacaoTributariaEcf` varchar(255) NOT NULL,
  `Descricao` longtext NULL,
  PRIMARY KEY (`CodigoSituacaoTributariaEcf`)
);

CREATE TABLE `SituacaoTributariaICMS` (
  `CodigoSituacaoTributariaIcms` varchar(255) NOT NULL,
  `Descricao` longtext NOT NULL DEFAULT '',
  `info` varchar(200) NULL,
  `codigoRegimeTributarioProd` int NOT NULL DEFAULT 0,
  `descricaoRegime` longtext NULL,
  PRIMARY KEY (`CodigoSituacaoTributariaIcms`)
);

CREATE TABLE `SituacaoTributariaIpi` (
  `IdSituacaoTributariaIpi` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NULL,
  `Info` longtext NULL,
  PRIMARY KEY (`IdSituacaoTributariaIpi`)
);

CREATE TABLE `SituacoesItens` (
  `IdSituacoesItens` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NULL,
  `CorFonte` longtext NULL,
  PRIMARY KEY (`IdSituacoesItens`)
);

CREATE TABLE `SituacoesProdutos` (
  `IdSituacoesProdutos` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NULL,
  `CorFonte` longtext NULL DEFAULT 'Black',
  `CorFundo` longtext NULL DEFAULT 'White',
  PRIMARY KEY (`IdSituacoesProdutos`)
);

CREATE TABLE `StatusDuplicata` (
  `IdStatusDuplicata` tinyint unsigned NOT NULL,
  PRIMARY KEY (`IdStatusDuplicata`)
);

CREATE TABLE `Tamanhos` (
  `IdTamanhos` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NULL,
  `CorFonte` longtext NULL,
  `CorFundo` longtext NULL,
  PRIMARY KEY (`IdTamanhos`)
);

CREATE TABLE `TipoContaCliente` (
  `IdTipoContaCliente` int NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (`IdTipoContaCliente`)
);

CREATE TABLE `TipoDav` (
  `IdTipoDav` int NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (`IdTipoDav`)
);

CREATE TABLE `TipoDespesaVeiculo` (
  `IdTipoDespesaVeiculo` int NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (`IdTipoDespesaVeiculo`)
);

CREATE TABLE `TipoDevolucoes` (
  `IdTipoDevolucoes` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NULL,
  PRIMARY KEY (`IdTipoDevolucoes`)
);

CREATE TABLE `TipoDuplicata` (
  `IdTipoDuplicata` int NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (`IdTipoDuplicata`)
);

CREATE TABLE `TipoEventosAnimais` (
  `IdTipoEventosAnimais` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NULL,
  PRIMARY KEY (`IdTipoEventosAnimais`)
);

CREATE TABLE `TipoIe` (
  `IdTipoIe` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NULL,
  PRIMARY KEY (`IdTipoIe`)
);

CREATE TABLE `TipoProduto` (
  `IdTipoProduto` int NOT NULL AUTO_INCREMENT,
  `descricao` varchar(50) NULL,
  `corFonte` varchar(50) NOT NULL DEFAULT 'Black',
  `corFundo` varchar(50) NOT NULL DEFAULT 'White',
  PRIMARY KEY (`IdTipoProduto`)
);

CREATE TABLE `TributacaoISSQN` (
  `CodigoTributacaoIssqn` varchar(255) NOT NULL,
  `descricao` varchar(50) NULL,
  PRIMARY KEY (`CodigoTributacaoIssqn`)
);

CREATE TABLE `UnidadeMedida` (
  `CodigoUnidade` varchar(255) NOT NULL,
  `Descricao` longtext NULL,
  `fracionada` tinyint(1) NULL DEFAULT 0,
  PRIMARY KEY (`CodigoUnidade`)
);

CREATE TABLE `Veiculos` (
  `IdVeiculos` int NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (`IdVeiculos`)
);

CREATE TABLE `ArquivosAppFiles` (
  `IdArquivosAppFiles` int NOT NULL AUTO_INCREMENT,
  `IdArquivosApp` int NOT NULL,
  `Arquivo` longblob NULL,
  PRIMARY KEY (`IdArquivosAppFiles`)
);

CREATE TABLE `aspnet_Paths` (
  `PathId` char(36) NOT NULL,
  `ApplicationId` char(36) NOT NULL,
  PRIMARY KEY (`PathId`)
);

CREATE TABLE `aspnet_Roles` (
  `RoleId` char(36) NOT NULL,
  `ApplicationId` char(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
  `RoleName` longtext NOT NULL DEFAULT '',
  PRIMARY KEY (`RoleId`)
);

CREATE TABLE `aspnet_Users` (
  `UserId` char(36) NOT NULL,
  `ApplicationId` char(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
  `UserName` longtext NOT NULL DEFAULT '',
  PRIMARY KEY (`UserId`)
);

CREATE TABLE `TransmiteAuditoriaExterna` (
  `IdTransmiteAuditoriaExterna` int NOT NULL AUTO_INCREMENT,
  `IdAuditoriaExterna` int NOT NULL,
  PRIMARY KEY (`IdTransmiteAuditoriaExterna`)
);

CREATE TABLE `ArquivoContasPagar` (
  `IdArquivoEstoque` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NULL,
  `Arquivo` longblob NULL,
  `IdContasPagar` int NOT NULL,
  `Nome` longtext NULL,
  PRIMARY KEY (`IdArquivoEstoque`)
);

CREATE TABLE `ParametrosGerais` (
  `IdParametrosGerais` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NULL,
  `Padrao` tinyint(1) NOT NULL,
  `IdDepartamentos` int NULL,
  `UltimoCodigoSequencial` int NULL,
  `UnicoEan` tinyint(1) NOT NULL,
  `UsaProdPdv` tinyint(1) NOT NULL,
  `PedirNcmprod` tinyint(1) NOT NULL,
  `NaoPedeEnderecoPessoa` tinyint(1) NOT NULL,
  `NaoPedeDocPessoa` tinyint(1) NOT NULL,
  `PedeCelularPessoa` tinyint(1) NOT NULL,
  `PedeEmailPessoa` tinyint(1) NOT NULL,
  `PedeTelefonePessoa` tinyint(1) NULL,
  `BlockLiberaPessoaDia` tinyint(1) NOT NULL,
  `DataSincContaPessoa` datetime(6) NULL,
  `VerificarSinalizacao` tinyint(1) NOT NULL,
  `ValorSinalizaPessoa` decimal(65,30) NOT NULL,
  PRIMARY KEY (`IdParametrosGerais`)
);

CREATE TABLE `EntradaSaida` (
  `IdEntradaSaida` int NOT NULL AUTO_INCREMENT,
  `IdDevices` int NULL,
  PRIMARY KEY (`IdEntradaSaida`)
);

CREATE TABLE `ItensEntradaSaida` (
  `IdItensEntradaSaida` int NOT NULL AUTO_INCREMENT,
  `IdDevices` int NULL,
  PRIMARY KEY (`IdItensEntradaSaida`)
);

CREATE TABLE `ItensPreVenda` (
  `IdItensPreVenda` int NOT NULL AUTO_INCREMENT,
  `IdDevices` int NULL,
  PRIMARY KEY (`IdItensPreVenda`)
);

CREATE TABLE `ItensTransferencia` (
  `IdItensTransferencia` int NOT NULL AUTO_INCREMENT,
  `IdDevices` int NULL,
  PRIMARY KEY (`IdItensTransferencia`)
);

CREATE TABLE `Nfe` (
  `IdNfe` int NOT NULL AUTO_INCREMENT,
  `ChaveAcesso` longtext NULL,
  `DataEmissao` datetime(6) NULL,
  `Modelo` longtext NULL,
  `Serie` int NOT NULL,
  `Numero` int NOT NULL,
  `IdStatusNfe` int NOT NULL,
  `IdPessoaEmitente` int NULL,
  `IdPessoaDestinatario` int NULL,
  `IdDestinoNfe` int NULL,
  `IdDevices` int NULL,
  PRIMARY KEY (`IdNfe`)
);

CREATE TABLE `Nfeimportadas` (
  `IdNfeimportadas` int NOT NULL AUTO_INCREMENT,
  `IdNfe` int NULL,
  `IdDevices` int NULL,
  PRIMARY KEY (`IdNfeimportadas`)
);

CREATE TABLE `ProdutosOrdemServico` (
  `IdProdutosOrdemServico` int NOT NULL AUTO_INCREMENT,
  `IdDevices` int NULL,
  PRIMARY KEY (`IdProdutosOrdemServico`)
);

CREATE TABLE `ProdutosOrdemServicoGenerica` (
  `IdProdutosOrdemServicoGenerica` int NOT NULL AUTO_INCREMENT,
  `IdDevices` int NULL,
  PRIMARY KEY (`IdProdutosOrdemServicoGenerica`)
);

CREATE TABLE `ServicosOrdemServico` (
  `IdServicosOrdemServico` int NOT NULL AUTO_INCREMENT,
  `IdDevices` int NULL,
  PRIMARY KEY (`IdServicosOrdemServico`)
);

CREATE TABLE `ServicosOrdemServicoGenerica` (
  `IdServicosOrdemServicoGenerica` int NOT NULL AUTO_INCREMENT,
  `IdDevices` int NULL,
  PRIMARY KEY (`IdServicosOrdemServicoGenerica`)
);

CREATE TABLE `SolucoesOrdemServicoGenerica` (
  `IdSolucoesOrdemServicoGenerica` int NOT NULL AUTO_INCREMENT,
  `IdDevices` int NULL,
  PRIMARY KEY (`IdSolucoesOrdemServicoGenerica`)
);

CREATE TABLE `Transferencias` (
  `IdTransferencias` int NOT NULL AUTO_INCREMENT,
  `IdDevices` int NULL,
  PRIMARY KEY (`IdTransferencias`)
);

CREATE TABLE `ItensDinheiroCupomControle` (
  `IdItensDinheiroCupomControle` int NOT NULL AUTO_INCREMENT,
  `IdDinheiroCupomControle` int NOT NULL,
  PRIMARY KEY (`IdItensDinheiroCupomControle`)
);

CREATE TABLE `DocumentosEmitidosEcf` (
  `IdDocumentosEmitidosEcf` int NOT NULL AUTO_INCREMENT,
  `IdEcf` int NOT NULL,
  `Coo` int NOT NULL,
  `Gnf` int NOT NULL,
  `Grg` int NOT NULL,
  `Cdc` int NOT NULL,
  `Denominacao` longtext NULL,
  `DataFinalEmissao` datetime(6) NOT NULL,
  `Idu` longtext NULL,
  `Ccf` int NULL,
  PRIMARY KEY (`IdDocumentosEmitidosEcf`)
);

CREATE TABLE `PontoVenda` (
  `IdPontoVenda` int NOT NULL AUTO_INCREMENT,
  `IdEcf` int NOT NULL,
  `IdAcessoCuponsAju` int NULL,
  PRIMARY KEY (`IdPontoVenda`)
);

CREATE TABLE `DetalhesReducaoZ` (
  `IdDetalhesReducaoZ` int NOT NULL AUTO_INCREMENT,
  `Crz` int NULL,
  `TotalizadorParcial` longtext NULL,
  `ValorAcumulado` decimal(65,30) NULL,
  `IdRelacaoReducoesZ` int NOT NULL,
  PRIMARY KEY (`IdDetalhesReducaoZ`)
);

CREATE TABLE `FormaPagamento` (
  `IdFormaPagamento` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NULL,
  `DescricaoPagEcf` longtext NULL,
  `Ativo` tinyint(1) NOT NULL,
  `IdConfigTef` int NULL,
  `IdGrupoFormaPagamento` int NULL,
  `IdTipoContaCliente` int NULL,
  PRIMARY KEY (`IdFormaPagamento`)
);

CREATE TABLE `NaturezaOperacaoNfe` (
  `IdNaturezaOperacaoNfe` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NULL,
  `Modelo` longtext NULL,
  `CodigoCfop` int NULL,
  `IdTipoContaCliente` int NULL,
  `IdDestinoNfe` int NULL,
  PRIMARY KEY (`IdNaturezaOperacaoNfe`)
);

CREATE TABLE `aspnet_Membership` (
  `UserId` char(36) NOT NULL,
  `ApplicationId` char(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
  `Password` longtext NOT NULL DEFAULT '',
  `Email` longtext NULL,
  `IsApproved` tinyint(1) NOT NULL,
  `Comment` longtext NULL,
  PRIMARY KEY (`UserId`)
);

CREATE TABLE `aspnet_UsersInRoles` (
  `UserId` char(36) NOT NULL,
  `RoleId` char(36) NOT NULL,
  PRIMARY KEY (`UserId`, `RoleId`)
);

CREATE TABLE `ArquivosNfe` (
  `IdArquivosNfe` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NULL,
  `Anexo` longblob NULL,
  `Obs` longtext NULL,
  `IdNfe` int NOT NULL,
  `Modelo` longtext NULL,
  `Serie` int NULL,
  `Numero` int NULL,
  `Documento` longtext NULL,
  `Ano` int NULL,
  `Mes` int NULL,
  `CodigoUf` longtext NULL,
  `Ie` longtext NULL,
  `ChaveAcessoCte` longtext NULL,
  `ChaveAcessoNfe` longtext NULL,
  `ModeloEcf` longtext NULL,
  `NumeroEcf` longtext NULL,
  `Coo` longtext NULL,
  `Tipo` int NULL,
  PRIMARY KEY (`IdArquivosNfe`)
);

CREATE TABLE `DuplicatasNfe` (
  `IdDuplicatasNfe` int NOT NULL AUTO_INCREMENT,
  `Numero` longtext NULL,
  `DataVencimento` datetime(6) NULL,
  `Valor` decimal(65,30) NOT NULL,
  `IdNfe` int NULL,
  `Observacao` longtext NULL,
  `IdStatusDuplicata` tinyint unsigned NULL,
  `DataPagamento` datetime(6) NULL,
  `Referencia` longtext NULL,
  `LocalPag` longtext NULL,
  `IdTipoDuplicata` int NULL,
  `IdVeiculos` int NULL,
  `Usuario` longtext NULL,
  `NumeracaoBoleto` longtext NULL,
  `ApenasNumerosBoleto` longtext NULL,
  `IdDevices` int NULL,
  `DespesaFixa` tinyint(1) NOT NULL,
  `SemClassificacao` tinyint(1) NOT NULL,
  `Variavel` tinyint(1) NOT NULL,
  `Fixa` tinyint(1) NOT NULL,
  PRIMARY KEY (`IdDuplicatasNfe`)
);

CREATE TABLE `ItensNfe` (
  `IdItensNfe` int NOT NULL AUTO_INCREMENT,
  `IdNfe` int NOT NULL,
  `IdProdutos` int NULL,
  `CodigoProduto` longtext NULL,
  `DescricaoProduto` longtext NULL,
  `IdFornecedorProd` int NULL,
  `OrigemCadastro` int NOT NULL,
  `IdDevices` int NULL,
  PRIMARY KEY (`IdItensNfe`)
);

CREATE TABLE `PagamentosNfce` (
  `IdPagamentosNfce` int NOT NULL AUTO_INCREMENT,
  `IdNfe` int NOT NULL,
  PRIMARY KEY (`IdPagamentosNfce`)
);

CREATE TABLE `TransmiteNfe` (
  `IdTransmiteNfe` int NOT NULL AUTO_INCREMENT,
  `IdNfe` int NULL,
  PRIMARY KEY (`IdTransmiteNfe`)
);

CREATE TABLE `VolumesNfe` (
  `IdVolumesNfe` int NOT NULL AUTO_INCREMENT,
  `IdNfe` int NOT NULL,
  PRIMARY KEY (`IdVolumesNfe`)
);

CREATE TABLE `ArquivosPontoVenda` (
  `IdArquivosPontoVenda` int NOT NULL AUTO_INCREMENT,
  `Arquivo` longtext NULL,
  `Md5` longtext NULL,
  `Checar` tinyint(1) NULL,
  `IdPontoVenda` int NOT NULL,
  PRIMARY KEY (`IdArquivosPontoVenda`)
);

CREATE TABLE `Animais` (
  `IdAnimais` int NOT NULL AUTO_INCREMENT,
  `Nome` longtext NULL,
  `IdRacas` int NULL,
  `DataNasc` datetime(6) NULL,
  `Peso` decimal(65,30) NULL,
  `Cuidados` longtext NULL,
  `Obs` longtext NULL,
  `Idu` longtext NULL,
  `IdPessoa` int NOT NULL,
  `Usuario` longtext NULL,
  `Removido` tinyint(1) NOT NULL,
  PRIMARY KEY (`IdAnimais`)
);

CREATE TABLE `AvaliacoesFisicas` (
  `IdAvaliacoesFisicas` int NOT NULL AUTO_INCREMENT,
  `IdPessoa` int NOT NULL,
  `IdCordenador` int NULL,
  `IdProfessor` int NOT NULL,
  `DataAvaliacao` datetime(6) NOT NULL,
  `DataValidade` datetime(6) NULL,
  `Obs` longtext NULL,
  `Peso` decimal(65,30) NOT NULL,
  `Altura` int NOT NULL,
  `Ombro` decimal(65,30) NOT NULL,
  `PeitoralInspirado` decimal(65,30) NOT NULL,
  `PeitoralNormal` decimal(65,30) NOT NULL,
  `Quadril` decimal(65,30) NOT NULL,
  `Abdomen` decimal(65,30) NOT NULL,
  `Cintura` decimal(65,30) NOT NULL,
  `DireitoCoxaProximal` decimal(65,30) NOT NULL,
  `DireitoPerna` decimal(65,30) NOT NULL,
  `DireitoBracoContraido` decimal(65,30) NOT NULL,
  `DireitoBracoRelaxado` decimal(65,30) NOT NULL,
  `DireitoAntebraco` decimal(65,30) NOT NULL,
  `DireitoPunho` decimal(65,30) NOT NULL,
  `EsquerdoCoxaProximal` decimal(65,30) NOT NULL,
  `EsquerdoPerna` decimal(65,30) NOT NULL,
  `EsquerdoBracoContraido` decimal(65,30) NOT NULL,
  `EsquerdoBracoRelaxado` decimal(65,30) NOT NULL,
  `EsquerdoAntebraco` decimal(65,30) NOT NULL,
  `EsquerdoPunho` decimal(65,30) NOT NULL,
  `PeitoralMedida1` int NOT NULL,
  `PeitoralMedida2` int NOT NULL,
  `PeitoralMedida3` int NOT NULL,
  `AbdominalMedida1` int NOT NULL,
  `AbdominalMedida2` int NOT NULL,
  `AbdominalMedida3` int NOT NULL,
  `CoxaMedialMedida1` int NOT NULL,
  `CoxaMedialMedida2` int NOT NULL,
  `CoxaMedialMedida3` int NOT NULL,
  `TricipitalMedida1` int NOT NULL,
  `TricipitalMedida2` int NOT NULL,
  `TricipitalMedida3` int NOT NULL,
  `SupraLiacaMedida1` int NOT NULL,
  `SupraLiacaMedida2` int NOT NULL,
  `SupraLiacaMedida3` int NOT NULL,
  `SubescapularMedida1` int NOT NULL,
  `SubescapularMedida2` int NOT NULL,
  `SubescapularMedida3` int NOT NULL,
  `AxilarMedialMedida1` int NOT NULL,
  `AxilarMedialMedida2` int NOT NULL,
  `AxilarMedialMedida3` int NOT NULL,
  `GorduraIdealPorCento` decimal(65,30) NOT NULL,
  PRIMARY KEY (`IdAvaliacoesFisicas`)
);

CREATE TABLE `CertificadosDigitais` (
  `IdCertificadosDigitais` int NOT NULL AUTO_INCREMENT,
  `IdPessoa` int NOT NULL,
  PRIMARY KEY (`IdCertificadosDigitais`)
);

CREATE TABLE `Clientes` (
  `IdClientes` int NOT NULL,
  `dataUltUpdate` datetime NULL,
  PRIMARY KEY (`IdClientes`)
);

CREATE TABLE `Contador` (
  `IdContador` int NOT NULL,
  `crc` varchar(50) NULL,
  `cnpjEmpresa` bigint NULL,
  `dataUltUpdate` datetime NULL,
  PRIMARY KEY (`IdContador`)
);

CREATE TABLE `DespesasFuncionarios` (
  `IdDespesasFuncionarios` int NOT NULL AUTO_INCREMENT,
  `Data` datetime(6) NOT NULL,
  `Total` decimal(65,30) NOT NULL,
  `Observacao` longtext NULL,
  `IdCliente` int NOT NULL,
  `Operador` longtext NULL,
  `IdSituacoesItens` int NOT NULL,
  PRIMARY KEY (`IdDespesasFuncionarios`)
);

CREATE TABLE `DespesasVeiculos` (
  `IdDespesasVeiculos` int NOT NULL AUTO_INCREMENT,
  `Data` datetime(6) NOT NULL,
  `Valor` decimal(65,30) NOT NULL,
  `Descricao` longtext NULL,
  `Obs` longtext NULL,
  `Operador` longtext NULL,
  `IdVeiculos` int NOT NULL,
  `IdSituacoesItens` int NOT NULL,
  `GerarMaloteMovimento` tinyint(1) NOT NULL,
  `IdEcf` int NULL,
  `Receita` tinyint(1) NOT NULL,
  `IdTipoDespesaVeiculo` int NULL,
  `IdMotorista` int NULL,
  `Quilometragem` decimal(65,30) NULL,
  PRIMARY KEY (`IdDespesasVeiculos`)
);

CREATE TABLE `Devolucoes` (
  `IdDevolucoes` int NOT NULL AUTO_INCREMENT,
  `Idu` longtext NULL,
  `IdCliente` int NULL,
  `IdFuncionario` int NULL,
  `IdOperador` int NULL,
  `Subtotal` decimal(65,30) NOT NULL,
  `TotalLiquido` decimal(65,30) NOT NULL,
  `Observacao` longtext NULL,
  `TotalCusto` decimal(65,30) NOT NULL,
  `IdSituacoesItens` int NOT NULL,
  `Data` datetime(6) NULL,
  `IntegraContaPessoa` int NOT NULL,
  `IdTipoDevolucoes` int NOT NULL,
  `IdEcf` int NULL,
  `IduVendaVinculada` longtext NULL,
  `DataCompra` datetime(6) NULL,
  `DevolucaoForcada` tinyint(1) NOT NULL,
  `Operador` longtext NULL,
  `GerarBonusDesconto` tinyint(1) NOT NULL,
  `CooVenda` int NULL,
  `ChaveNferef` longtext NULL,
  `ChaveNotaDevolucao` longtext NULL,
  `TempoNf` int NULL,
  `MotivoExclusao` longtext NULL,
  `IdDevices` int NULL,
  `Audit1` longtext NULL,
  `Audit2` longtext NULL,
  PRIMARY KEY (`IdDevolucoes`)
);

CREATE TABLE `Empresas` (
  `IdEmpresa` int NOT NULL,
  `NaoAtualizarProdBusca` tinyint(1) NOT NULL,
  `BuscaProdAdm` int NOT NULL,
  `BuscaProdPdv` int NOT NULL,
  `ExbiriFornBuscaProd` tinyint(1) NOT NULL,
  `insentivadora_cultural` tinyint(1) NOT NULL DEFAULT 0,
  `serieNFE` int NOT NULL DEFAULT 1,
  `serieNFSE` int NOT NULL DEFAULT 1,
  `diasVencimentoDAV` int NOT NULL DEFAULT 2,
  `certificadoDigital` longblob NULL,
  `versaoXMLNFe` varchar(50) NOT NULL DEFAULT 2.0,
  `serieNotaManual` int NOT NULL DEFAULT 1,
  `codigoNumericoNFe` int NOT NULL DEFAULT 12231284,
  `tipoAmbienteNFe` int NOT NULL DEFAULT 1,
  `stringConexaoLocal` text NULL,
  `importacaoDadosDiaria` tinyint(1) NOT NULL DEFAULT 0,
  `horarioImportacao` datetime NULL,
  `idParametrosGerais` int NULL,
  `validadeCertificadoDigital` datetime NULL,
  `descricaoCertificadoDigital` varchar(200) NULL,
  `ultimaImportacaoDados` datetime NULL,
  `atualizacaoDicionarios` int NOT NULL DEFAULT 0,
  `senhaCertificado` varchar(200) NULL,
  `pedirSenhaCertificado` tinyint(1) NOT NULL DEFAULT 0,
  `prazoOS` int NOT NULL DEFAULT 3,
  `maxOSdia` int NOT NULL DEFAULT 6,
  `tituloOS1` varchar(400) NULL,
  `tituloOS2` varchar(400) NULL,
  `obsRecibo` varchar(400) NULL,
  `dataUltUpdate` datetime NULL,
  `tituloDemo` varchar(200) NULL,
  `tituloAvisoCliente` varchar(200) NULL,
  `tituloAvisoEmp` varchar(200) NULL,
  `avisoCliente` text NULL,
  `avisoEmp` text NULL,
  `comentarioPadraoCupom` text NULL,
  `usaECF` tinyint(1) NOT NULL DEFAULT 0,
  `naoExibeEstoque` tinyint(1) NOT NULL DEFAULT 0,
  `exibeTodasPessoas` tinyint(1) NOT NULL DEFAULT 0,
  `asyncAdiciona` tinyint(1) NULL DEFAULT 1,
  `asyncCarrega` tinyint(1) NULL DEFAULT 1,
  `avisaSemEstoqueInicial` tinyint(1) NOT NULL DEFAULT 0,
  `printProdForn` tinyint(1) NOT NULL DEFAULT 0,
  `naoCancelaItemVenda` tinyint(1) NOT NULL DEFAULT 0,
  `tipoDevolucaoPadrao` int NOT NULL DEFAULT 1,
  `naoImprimeLogo` tinyint(1) NOT NULL DEFAULT 0,
  `naoImprimeGrade` tinyint(1) NOT NULL DEFAULT 0,
  `tabelaProdutosPadrao` varchar(1) NOT NULL DEFAULT 'V',
  `tabelaProdutosEtiquetas` varchar(1) NOT NULL DEFAULT 'V',
  `buscaProdPadrao` int NOT NULL DEFAULT 0,
  `usarBalancaEAN` tinyint(1) NOT NULL DEFAULT 0,
  `acreDescAutomatico` decimal(20,10) NOT NULL DEFAULT 0,
  `tipoAcreDesc` tinyint(1) NOT NULL DEFAULT 0,
  `permiteLancaAcreSangria` tinyint(1) NOT NULL DEFAULT 0,
  `barRestaurante` tinyint(1) NOT NULL DEFAULT 0,
  `abrirReferenciaNovaVenda` tinyint(1) NOT NULL DEFAULT 0,
  `blockTipoBuscaProd` tinyint(1) NOT NULL DEFAULT 0,
  `buscaProdPadraoAdm` int NOT NULL DEFAULT 0,
  `buscaAllFornNFe` tinyint(1) NOT NULL DEFAULT 0,
  `alertarAchaVariosProd` tinyint(1) NOT NULL DEFAULT 0,
  `naoImprmirInfoEmpNaoFiscal` tinyint(1) NOT NULL DEFAULT 0,
  `buscaProdEnter` tinyint(1) NOT NULL DEFAULT 0,
  `naoImprmirDocCliEmpNaoFiscal` tinyint(1) NOT NULL DEFAULT 0,
  `imprimirViaCozinha` tinyint(1) NOT NULL DEFAULT 0,
  `naoUsaEANNFe` tinyint(1) NOT NULL DEFAULT 0,
  `posicaoTotEsquerdaPDV` tinyint(1) NOT NULL DEFAULT 0,
  `naoAtualizaProdIni` tinyint(1) NOT NULL DEFAULT 0,
  `printInteligenteCupom` tinyint(1) NOT NULL DEFAULT 0,
  `serieNFCE` int NOT NULL DEFAULT 1,
  `nsuDFe` bigint NULL,
  `csc` varchar(50) NULL,
  `idCSC` int NULL,
  `NFCE` tinyint(1) NOT NULL DEFAULT 0,
  `NFCETodas` tinyint(1) NOT NULL DEFAULT 0,
  `cupomXVendas` int NOT NULL DEFAULT 0,
  `obsDAV` varchar(200) NULL,
  `msgContingenciaNFEPadrao` longtext NULL,
  `msgContingenciaNFE65` longtext NULL,
  `usarContingenciaNFE65` tinyint(1) NOT NULL DEFAULT 0,
  `viasContingenciaNFE65` int NOT NULL DEFAULT 2,
  `contingenciaNFCeFalhaCom` tinyint(1) NULL DEFAULT 1,
  `outroReciboBoleto` tinyint(1) NOT NULL DEFAULT 0,
  `novaNFEEmitenteNoDestino` tinyint(1) NOT NULL DEFAULT 0,
  `abrirBuscaProdSempre` tinyint(1) NOT NULL DEFAULT 0,
  `naoPrintDesconto` tinyint(1) NOT NULL DEFAULT 0,
  `naoPrintAcrescimo` tinyint(1) NOT NULL DEFAULT 0,
  `naoFazerNotaDevolucao` tinyint(1) NOT NULL DEFAULT 0,
  `comentarioPreVenda` longtext NULL,
  `comentarioDAV` longtext NULL,
  `avisoCobranca` longtext NULL,
  `pedirAtendenteMesa` tinyint(1) NOT NULL DEFAULT 0,
  `cobrancasFolha` int NOT NULL DEFAULT 3,
  `tituloCobranca` longtext NULL,
  `certificadoDigitalFake` longblob NULL,
  `senhaCertificadoFake` varchar(200) NULL,
  `diasNFOffline` int NOT NULL DEFAULT 50,
  `atuProdMesa` tinyint(1) NOT NULL DEFAULT 0,
  `instrucoesBoleto` varchar(200) NULL,
  `comentarioOS` longtext NULL,
  `comentarioOSGenerica` longtext NULL,
  PRIMARY KEY (`IdEmpresa`)
);

CREATE TABLE `Fornecedores` (
  `IdFornecedores` int NOT NULL,
  `ValidarDescricao` tinyint(1) NOT NULL DEFAULT 0,
  `CodigoFornecedorOrigem` longtext NULL,
  `dataUltUpdate` datetime NULL,
  `meiaNota` tinyint(1) NOT NULL DEFAULT 0,
  `naoAtualizarCustoAoImportar` tinyint(1) NOT NULL DEFAULT 0,
  `ultimoCodigoUsado` varchar(200) NULL,
  `padrao` tinyint(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (`IdFornecedores`)
);

CREATE TABLE `Funcionarios` (
  `IdFuncionarios` int NOT NULL,
  `Vendedor` tinyint(1) NOT NULL,
  `UserId` char(36) NULL,
  `idSetores` int NULL,
  `idEmpresas` int NULL,
  `comissao` decimal(20,10) NULL,
  `dataAdm` datetime NULL,
  `dataDem` datetime NULL,
  `dataExameAdm` datetime NULL,
  `dataExameDem` datetime NULL,
  `obsExameAdm` text NULL,
  `obsExameDem` text NULL,
  `dataUltUpdate` datetime NULL,
  `contabilizarComoFuncionario` tinyint(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (`IdFuncionarios`)
);

CREATE TABLE `InsumosPessoa` (
  `IdInsumosPessoa` int NOT NULL AUTO_INCREMENT,
  `IdPessoa` int NOT NULL,
  `DataAbertura` datetime(6) NOT NULL,
  `Saldo` decimal(65,30) NOT NULL,
  `SaldoCredito` decimal(65,30) NOT NULL,
  PRIMARY KEY (`IdInsumosPessoa`)
);

CREATE TABLE `PessoaConta` (
  `IdPessoaConta` int NOT NULL AUTO_INCREMENT,
  `IdPessoa` int NOT NULL,
  `DataAbertura` datetime(6) NOT NULL,
  `DataFechamento` datetime(6) NULL,
  `TotalDebitos` decimal(65,30) NOT NULL,
  `TotalCreditos` decimal(65,30) NOT NULL,
  `Saldo` decimal(65,30) NOT NULL,
  PRIMARY KEY (`IdPessoaConta`)
);

CREATE TABLE `Transportadoras` (
  `IdTransportadoras` int NOT NULL,
  `dataUltUpdate` datetime NULL,
  PRIMARY KEY (`IdTransportadoras`)
);

CREATE TABLE `ArquivosXml` (
  `IdArquivosXml` int NOT NULL AUTO_INCREMENT,
  `Arquivo` longblob NULL,
  `ChaveAcesso` longtext NULL,
  `Id` longtext NULL,
  `IduNfe` longtext NULL,
  `IduEvento` longtext NULL,
  `IdNfe` int NULL,
  `IdTransmiteNfe` int NULL,
  `ArquivoXml` longtext NULL,
  PRIMARY KEY (`IdArquivosXml`)
);

CREATE TABLE `EventosAnimais` (
  `IdEventosAnimais` int NOT NULL AUTO_INCREMENT,
  `IdAnimais` int NOT NULL,
  PRIMARY KEY (`IdEventosAnimais`)
);

CREATE TABLE `ImagensAnimais` (
  `IdImagensAnimais` int NOT NULL AUTO_INCREMENT,
  `IdAnimais` int NOT NULL,
  PRIMARY KEY (`IdImagensAnimais`)
);

CREATE TABLE `ItensDespesasFuncionarios` (
  `IdItensDespesasFuncionarios` int NOT NULL AUTO_INCREMENT,
  `IdDespesasFuncionarios` int NOT NULL,
  PRIMARY KEY (`IdItensDespesasFuncionarios`)
);

CREATE TABLE `MaloteMovimentos` (
  `IdMaloteMovimentos` int NOT NULL AUTO_INCREMENT,
  `IdDespesasVeiculos` int NULL,
  `IdDevices` int NULL,
  PRIMARY KEY (`IdMaloteMovimentos`)
);

CREATE TABLE `OrdemServicoGenerica` (
  `IdOrdemServicoGenerica` int NOT NULL AUTO_INCREMENT,
  `IdAnimais` int NULL,
  `IdDevolucoes` int NULL,
  `IdDevices` int NULL,
  PRIMARY KEY (`IdOrdemServicoGenerica`)
);

CREATE TABLE `PreVendas` (
  `IdPreVendas` int NOT NULL AUTO_INCREMENT,
  `IdDevolucoes` int NULL,
  `IdDevices` int NULL,
  PRIMARY KEY (`IdPreVendas`)
);

CREATE TABLE `Dfe` (
  `IdDfe` int NOT NULL AUTO_INCREMENT,
  `Versao` longtext NULL,
  `ChaveAcesso` longtext NULL,
  `Cnpj` bigint NULL,
  `Cpf` bigint NULL,
  `Nome` longtext NULL,
  `Ie` longtext NULL,
  `DataEmissao` datetime(6) NULL,
  `TipoNfe` longtext NULL,
  `Valor` decimal(65,30) NULL,
  `DigVal` longtext NULL,
  `DataAutorizacao` datetime(6) NULL,
  `Protocolo` longtext NULL,
  `Situacao` longtext NULL,
  `OrgaoEvento` longtext NULL,
  `TipoEvento` longtext NULL,
  `SequencialEvento` int NULL,
  `DescricaoEvento` longtext NULL,
  `Origem` longtext NULL,
  `UltNsu` bigint NULL,
  `MaxNsu` bigint NULL,
  `Nsu` bigint NULL,
  `IdNfe` int NULL,
  `IdTransmiteNfe` int NULL,
  `IdEmpresa` int NULL,
  `Email` longtext NULL,
  `OrigemInt` int NULL,
  PRIMARY KEY (`IdDfe`)
);

CREATE TABLE `ProdutosBase` (
  `IdProdutosBase` int NOT NULL AUTO_INCREMENT,
  `Descricao` longtext NULL,
  `Codigo` longtext NULL,
  `Iat` longtext NOT NULL DEFAULT 'A',
  `CodigoNcm` varchar(255) NULL,
  `CodigoUnidade` varchar(255) NOT NULL DEFAULT 'UN',
  `CodigoEan` longtext NULL,
  `Ippt` longtext NOT NULL DEFAULT 'T',
  `IdFornecedores` int NULL,
  `DescricaoFornecedor` longtext NULL,
  `CodigoFornecedor` longtext NULL,
  `CodigoEantributado` longtext NULL,
  `CodigoUnidadeTributada` longtext NOT NULL DEFAULT 'UN',
  `UnidadeEstoque` longtext NOT NULL DEFAULT 'UN',
  `QuantidadeUnidadeEstoque` decimal(65,30) NOT NULL DEFAULT 1,
  `DataUltUpdate` datetime(6) NULL,
  `QuantidadeUnidadeEntrada` decimal(65,30) NOT NULL DEFAULT 1,
  `TipoQuantidadeUnidade` int NOT NULL DEFAULT 0,
  `IdPontoVenda` int NULL,
  `casasDecimaisValor` int NOT NULL DEFAULT 3,
  `casasDecimaisQuantidade` int NOT NULL DEFAULT 3,
  `hashMD5` varchar(200) NULL,
  `hashValido` tinyint(1) NULL DEFAULT 1,
  `qtdFracaoComposicao` decimal(20,10) NULL,
  `qtdMultiComposicao` decimal(20,10) NULL,
  `valorCustoComposicao` decimal(20,10) NULL,
  `codigoRef` varchar(50) NULL,
  PRIMARY KEY (`IdProdutosBase`)
);

CREATE TABLE `CupomFiscalVenda` (
  `IdCupomFiscalVenda` int NOT NULL AUTO_INCREMENT,
  `DataInicioEmissao` datetime(6) NOT NULL,
  `Desconto` decimal(65,30) NOT NULL,
  `Acrescimo` decimal(65,30) NOT NULL,
  `ValorTotalLiquido` decimal(65,30) NOT NULL,
  `IdClientes` int NULL,
  `Coo` int NULL,
  `IdEcf` int NULL,
  `IdVendedor` int NULL,
  `IdSituacoesItens` int NOT NULL,
  `NomeReferenciaPreVenda` longtext NULL,
  `ObsVenda` longtext NULL,
  `ChaveNfe` longtext NULL,
  `IdMaloteCuponsFiscais` int NULL,
  `IdDestinoNfe` int NULL,
  `IdDevolucoes` int NULL,
  `IdDevices` int NULL,
  PRIMARY KEY (`IdCupomFiscalVenda`)
);

CREATE TABLE `Dav` (
  `IdDav` bigint NOT NULL AUTO_INCREMENT,
  `DataInicioEmissao` datetime(6) NOT NULL,
  `Subtotal` decimal(65,30) NOT NULL,
  `Desconto` decimal(65,30) NOT NULL,
  `TipoDesconto` longtext NULL,
  `Acrescimo` decimal(65,30) NOT NULL,
  `TipoAcrescimo` longtext NULL,
  `ValorTotalLiquido` decimal(65,30) NOT NULL,
  `CancelamentoAcrescimo` decimal(65,30) NOT NULL,
  `OrdemAplicacao` longtext NULL,
  `IdClientes` int NULL,
  `Coo` int NULL,
  `IdEcf` int NULL,
  `IdVendedor` int NULL,
  `IdSituacoesItens` int NOT NULL,
  `Observacao` longtext NULL,
  `ValidadeDias` int NOT NULL,
  `IdTipoDav` int NULL,
  `Idu` longtext NULL,
  `Operador` longtext NULL,
  `IdParceiro` int NULL,
  `Validada` tinyint(1) NOT NULL,
  `Info` longtext NULL,
  `EmailMsg` longtext NULL,
  `IdFormaPagamento` int NULL,
  `Parcelas` int NULL,
  `MeioPagamento` longtext NULL,
  `DataReferencia` datetime(6) NULL,
  `CapturaData` tinyint(1) NULL,
  `PermiteParcelamento` tinyint(1) NULL,
  `CreditoVenda` tinyint(1) NOT NULL,
  `GerarCupomFiscal` tinyint(1) NOT NULL,
  `IdTipoContaPessoa` int NULL,
  `CreditarOutraOs` tinyint(1) NOT NULL,
  `IdConfigTef` int NULL,
  `CreditoDevolucao` tinyint(1) NOT NULL,
  `VTotTrib` decimal(65,30) NULL,
  `IdDevices` int NULL,
  `Bloqueado` tinyint(1) NOT NULL,
  PRIMARY KEY (`IdDav`)
);

CREATE TABLE `MovimentoInsumosPessoa` (
  `IdMovimentoInsumosPessoa` int NOT NULL AUTO_INCREMENT,
  `IdInsumosPessoa` int NOT NULL,
  PRIMARY KEY (`IdMovimentoInsumosPessoa`)
);

CREATE TABLE `MovimentoContaPessoa` (
  `IdMovimentoContaPessoa` int NOT NULL AUTO_INCREMENT,
  `IdPessoaConta` int NOT NULL,
  `DataMovimento` datetime(6) NOT NULL,
  `Valor` decimal(65,30) NOT NULL,
  `Credito` tinyint(1) NOT NULL,
  `IdDevolucoes` int NULL,
  PRIMARY KEY (`IdMovimentoContaPessoa`)
);

CREATE TABLE `Produtos` (
  `IdProdutos` int NOT NULL AUTO_INCREMENT,
  `DescricaoAlternativa` longtext NULL,
  `DataCadastro` datetime(6) NULL,
  `IdCategoriasPagamento` int NOT NULL,
  `ValorCusto` decimal(65,30) NOT NULL DEFAULT 0,
  `ValorVenda` decimal(65,30) NOT NULL DEFAULT 0,
  `ValorAtacado` decimal(65,30) NOT NULL DEFAULT 0,
  `IdSituacoesProduto` int NULL DEFAULT 1,
  `IdTipoProduto` int NOT NULL DEFAULT 1,
  `EstoqueN` decimal(65,30) NOT NULL DEFAULT 0,
  `ValorPromocional` decimal(65,30) NOT NULL DEFAULT 0,
  `UsaIdu` tinyint(1) NULL DEFAULT 0,
  `CodigoSituacaoTributariaEcf` longtext NOT NULL DEFAULT 0,
  `Comissao` decimal(65,30) NOT NULL DEFAULT 0,
  `Garantia` int NOT NULL DEFAULT 0,
  `IdComposicaoProdutos` int NULL,
  `ValorOutrasDespesas` decimal(65,30) NOT NULL DEFAULT 0,
  `AliquotaPis` decimal(65,30) NOT NULL DEFAULT 0,
  `AliquotaCofins` decimal(65,30) NOT NULL DEFAULT 0,
  `MargemVenda` decimal(65,30) NOT NULL DEFAULT 0,
  `MargemAtacado` decimal(65,30) NOT NULL DEFAULT 0,
  `MargemPromocao` decimal(65,30) NOT NULL DEFAULT 0,
  `IdProdutosBase` int NULL,
  `EstoqueFiscalN` decimal(65,30) NOT NULL DEFAULT 0,
  `ValorVendaAnterior` decimal(65,30) NOT NULL DEFAULT 0,
  `ValorAtacadoAnterior` decimal(65,30) NOT NULL DEFAULT 0,
  `ValorPromocionalAnterior` decimal(65,30) NOT NULL DEFAULT 0,
  `DataUltUpdate` datetime(6) NULL,
  `ValorCustoSemIpi` decimal(65,30) NOT NULL DEFAULT 0,
  `ValorCustoAtual` decimal(65,30) NULL,
  `CustoUltNotaEntrada` decimal(65,30) NOT NULL DEFAULT 0,
  `PermiteAlterarPreco` tinyint(1) NULL DEFAULT 0,
  `NaoComprar` tinyint(1) NULL DEFAULT 0,
  `PublicaSite` tinyint(1) NULL DEFAULT 1,
  `MultiFornecedores` tinyint(1) NULL DEFAULT 0,
  `DescontoMaximo` decimal(65,30) NOT NULL DEFAULT 0,
  `NaoMudarPrecoProd` tinyint(1) NULL DEFAULT 0,
  `PadraoComposicao` int NULL,
  `ImpNaoFiscal` int NULL,
  `NaoImprimirCupom` tinyint(1) NULL DEFAULT 0,
  `ValorFrete` decimal(65,30) NOT NULL DEFAULT 0,
  `CodigoProdutoPai` longtext NULL,
  `ImpostoIbpt` decimal(65,30) NULL,
  `ValorSeguroOutros` decimal(65,30) NOT NULL DEFAULT 0,
  `IdCategorias` int NULL,
  `IdDepartamentos` int NULL,
  `IdDevices` int NULL,
  `idParametrizacaoPreco` int NULL,
  `idFinalidadeProdutos` int NOT NULL DEFAULT 1,
  `EXTIPI` varchar(3) NULL,
  `estoqueMinimo` decimal(20,10) NOT NULL DEFAULT 0,
  `estoqueMaximo` decimal(20,10) NOT NULL DEFAULT 0,
  `estoqueImobilizadoN` decimal(20,10) NOT NULL DEFAULT 0,
  `estoqueUsoConsumoN` decimal(20,10) NOT NULL DEFAULT 0,
  `vendidoSeparadamente` tinyint(1) NULL DEFAULT 1,
  `comercializavel` tinyint(1) NULL DEFAULT 1,
  `temGarantia` tinyint(1) NULL DEFAULT 0,
  `valorCustoMedio` decimal(20,10) NOT NULL DEFAULT 0,
  `custoFixo` decimal(5,2) NOT NULL DEFAULT 0,
  `aliquotaPISCOFINS` decimal(5,2) NOT NULL DEFAULT 0,
  `aliquotaICMSISSQN` decimal(5,2) NOT NULL DEFAULT 0,
  `indicePrecoMinimo` decimal(5,2) NOT NULL DEFAULT 0,
  `dataUltAtuCustoMedio` datetime NULL,
  `dataUltAtuPrecos` datetime NULL,
  `dataUltAtuEstImobilizado` datetime NULL,
  `dataAtuEstRevenda` datetime NULL,
  `dataAtuEstUsoConsumo` datetime NULL,
  `dataUltAtuIndice` datetime NULL,
  `idPessoa` int NULL,
  `novidade` tinyint(1) NULL DEFAULT 0,
  `vitrine` tinyint(1) NULL DEFAULT 0,
  `diasFrete` int NOT NULL DEFAULT 0,
  `gerarEtiqueta` tinyint(1) NULL DEFAULT 1,
  `hashMD5` varchar(200) NULL,
  `hashValido` tinyint(1) NULL DEFAULT 1,
  `usaBalanca` tinyint(1) NULL DEFAULT 0,
  `estoqueReservadoN` decimal(20,10) NOT NULL DEFAULT 0,
  `usaEstoqueReservado` tinyint(1) NULL DEFAULT 0,
  `valorPrecoAtual` decimal(20,10) NULL,
  `usaComposicaoProdutos` tinyint(1) NULL DEFAULT 0,
  `gerarICMSST` tinyint(1) NULL DEFAULT 0,
  `idGradeProdutos` int NULL,
  `idGradeProdutos2` int NULL,
  `idGradeProdutos3` int NULL,
  `margemVendaPorCento` decimal(10,2) NOT NULL DEFAULT 0,
  `margemAtacadoPorCento` decimal(10,2) NOT NULL DEFAULT 0,
  `margemPromocaoPorCento` decimal(10,2) NOT NULL DEFAULT 0,
  `idPlanos` int NULL,
  `pedirValidade` tinyint(1) NULL DEFAULT 0,
  `comNota` tinyint(1) NULL DEFAULT 0,
  `precoB` decimal(20,10) NOT NULL DEFAULT 0,
  `precoP` decimal(20,10) NOT NULL DEFAULT 0,
  `precoM` decimal(20,10) NOT NULL DEFAULT 0,
  `precoG` decimal(20,10) NOT NULL DEFAULT 0,
  `precoF` decimal(20,10) NOT NULL DEFAULT 0,
  `pedirComposicao` tinyint(1) NULL DEFAULT 0,
  `cest` varchar(10) NULL,
  `infoForn` varchar(200) NULL,
  `materiaPrima` tinyint(1) NULL DEFAULT 0,
  `usarConversaoEntradaSaida` tinyint(1) NULL DEFAULT 0,
  `qtdCompra` decimal(20,10) NULL,
  `idTamanhos` int NULL,
  `idCores` int NULL,
  `idFabricantes` int NULL,
  `naoContabilizarNoAcrescimo` tinyint(1) NULL DEFAULT 0,
  `valorDescontoRef` decimal(20,10) NOT NULL DEFAULT 0,
  `idMarcas` int NULL,
  `idModelos` int NULL,
  `precoMini` decimal(20,10) NOT NULL DEFAULT 0,
  `precoGG` decimal(20,10) NOT NULL DEFAULT 0,
  `dataUltVenda` datetime NULL,
  `dataUltCompra` datetime NULL,
  `diasUsaProd` varchar(10) NULL,
  `codigoProdutoEstoque` varchar(60) NULL,
  `idGarantiasProd` int NULL,
  PRIMARY KEY (`IdProdutos`)
);

CREATE TABLE `ProdutosINFO` (
  `IdProdutosInfo` int NOT NULL,
  `IdDepartamentos` int NULL,
  `idProdutos` int NOT NULL DEFAULT 0,
  `tags` text NULL,
  `descricaoCurta` varchar(200) NULL,
  `descricaoLonga` text NULL,
  `espeficicacao` text NULL,
  `idCategorias` int NULL,
  `altura` decimal(20,10) NOT NULL DEFAULT 0,
  `largura` decimal(20,10) NOT NULL DEFAULT 0,
  `peso` decimal(20,10) NOT NULL DEFAULT 0,
  `dataUltUpdate` datetime NULL,
  `profundidade` decimal(20,10) NULL,
  PRIMARY KEY (`IdProdutosInfo`)
);

CREATE TABLE `ProdutosVideos` (
  `IdProdutosVideos` int NOT NULL AUTO_INCREMENT,
  `IdProdutosBase` int NOT NULL,
  `descricao` varchar(200) NULL,
  `idYouTube` varchar(200) NULL,
  `padrao` tinyint(1) NULL DEFAULT 0,
  PRIMARY KEY (`IdProdutosVideos`)
);

CREATE TABLE `DuplicatasRecebimento` (
  `IdDuplicatasRecebimento` int NOT NULL AUTO_INCREMENT,
  `DataPagamento` datetime(6) NULL,
  `Numero` longtext NULL,
  `DataVencimento` datetime(6) NULL,
  `Valor` decimal(65,30) NOT NULL,
  `Observacao` longtext NULL,
  `IdStatusDuplicata` tinyint unsigned NOT NULL,
  `IdPessoa` int NOT NULL,
  `IdCupomFiscalVenda` int NULL,
  `IntegraContaPessoa` int NOT NULL,
  `Referencia` longtext NULL,
  `CreditadoAoCriar` tinyint(1) NOT NULL,
  `TotalNota` decimal(65,30) NULL,
  `NumeroNota` longtext NULL,
  `IdOrdemServico` int NULL,
  `IdOrdemServicoGenerica` int NULL,
  `IdTipoDuplicata` int NULL,
  `Juros` decimal(65,30) NOT NULL,
  `Total` decimal(65,30) NOT NULL,
  `Usuario` longtext NULL,
  `TotalPago` decimal(65,30) NOT NULL,
  `PagParcial` tinyint(1) NOT NULL,
  `IdMaloteMovimentos` int NULL,
  `MaloteMovimentosEnvolvidos` longtext NULL,
  `Idu` longtext NULL,
  `NumeracaoBoleto` longtext NULL,
  `ApenasNumerosBoleto` longtext NULL,
  `IdDevices` int NULL,
  PRIMARY KEY (`IdDuplicatasRecebimento`)
);

CREATE TABLE `ItensCupomFiscal` (
  `IdItensCupomFiscal` int NOT NULL AUTO_INCREMENT,
  `IdCupomFiscalVenda` int NOT NULL,
  `IdProdutos` int NOT NULL,
  `IdSituacoesItens` int NOT NULL,
  `IdDevices` int NULL,
  PRIMARY KEY (`IdItensCupomFiscal`)
);

CREATE TABLE `PagamentosCupomFiscal` (
  `IdPagamentosCupomFiscal` int NOT NULL AUTO_INCREMENT,
  `IdCupomFiscalVenda` int NOT NULL,
  `IdFormaPagamento` int NOT NULL,
  PRIMARY KEY (`IdPagamentosCupomFiscal`)
);

CREATE TABLE `ItensDav` (
  `IdItensDav` int NOT NULL AUTO_INCREMENT,
  `IdDav` bigint NOT NULL,
  `IdDevices` int NULL,
  PRIMARY KEY (`IdItensDav`)
);

CREATE TABLE `DevolucoesProdutos` (
  `IdDevolucoesProdutos` int NOT NULL AUTO_INCREMENT,
  `IdProdutos` int NOT NULL,
  `Quantidade` decimal(65,30) NOT NULL,
  `CodigoProduto` longtext NULL,
  `DescricaoProduto` longtext NULL,
  `IdCupomFiscalVenda` int NULL,
  `Motivo` longtext NULL,
  `IdDevolucoes` int NOT NULL,
  `ValorCusto` decimal(65,30) NOT NULL,
  `ValorBruto` decimal(65,30) NOT NULL,
  `Desconto` decimal(65,30) NOT NULL,
  `Acrescimo` decimal(65,30) NOT NULL,
  `Valor` decimal(65,30) NOT NULL,
  `ValorUnit` decimal(65,30) NOT NULL,
  `CustoUnitario` decimal(65,30) NOT NULL,
  `IduVendaVinculada` longtext NULL,
  `AcaoBalanco` int NOT NULL,
  `PrecoCad` decimal(65,30) NULL,
  `IdDevices` int NULL,
  `CodigoEan` longtext NULL,
  `CodigoFornecedor` longtext NULL,
  PRIMARY KEY (`IdDevolucoesProdutos`)
);

CREATE TABLE `ProdutosEstoque` (
  `IdProdutosEstoque` int NOT NULL,
  `EstoqueReservado` decimal(65,30) NOT NULL DEFAULT 0,
  `Estoque` decimal(65,30) NOT NULL DEFAULT 0,
  `EstoqueFiscal` decimal(65,30) NOT NULL DEFAULT 0,
  `estoqueImobilizado` decimal(20,10) NOT NULL DEFAULT 0,
  `estoqueUsoConsumo` decimal(20,10) NOT NULL DEFAULT 0,
  `estoqueReservadoAntes` decimal(20,10) NOT NULL DEFAULT 0,
  `estoqueAntes` decimal(20,10) NOT NULL DEFAULT 0,
  `estoqueImobilizadoAntes` decimal(20,10) NOT NULL DEFAULT 0,
  `estoqueUsoConsumoAntes` decimal(20,10) NOT NULL DEFAULT 0,
  `estoqueFiscalAntes` decimal(20,10) NOT NULL DEFAULT 0,
  PRIMARY KEY (`IdProdutosEstoque`)
);

CREATE TABLE `ProdutosFornecedorIPI` (
  `IdProdutosFornecedorIpi` int NOT NULL,
  `IdSituacaoTributariaIpi` int NOT NULL,
  `CodigoEnquadramentoLegal` longtext NULL,
  `ClasseEnquadramento` longtext NULL,
  `CnpjProdutor` longtext NULL,
  `Aliquota` decimal(65,30) NULL,
  `CodigoSeloControle` longtext NULL,
  `DataUltUpdate` datetime(6) NULL,
  PRIMARY KEY (`IdProdutosFornecedorIpi`)
);

CREATE TABLE `ProdutosHistMudanca` (
  `IdProdutosHistMudanca` int NOT NULL AUTO_INCREMENT,
  `IdProdutos` int NULL,
  `DataMudanca` datetime(6) NULL,
  `Descricao` longtext NULL,
  `DescricaoProduto` longtext NULL,
  `Manual` tinyint(1) NOT NULL,
  `CustosValores` tinyint(1) NOT NULL,
  `ValorVenda` decimal(65,30) NULL,
  `ValorAtacado` decimal(65,30) NULL,
  `ValorPromocional` decimal(65,30) NULL,
  `MargemVenda` decimal(65,30) NULL,
  `MargemAtacado` decimal(65,30) NULL,
  `MargemPromocao` decimal(65,30) NULL,
  `Custo` decimal(65,30) NULL,
  `CustoSemIpi` decimal(65,30) NULL,
  `OutrasDespesas` decimal(65,30) NULL,
  `AliquotaIpi` decimal(65,30) NULL,
  `EstoqueAntes` decimal(65,30) NULL,
  `EstoqueQuant` decimal(65,30) NULL,
  `Estoque` decimal(65,30) NULL,
  `EstoqueReservadoAntes` decimal(65,30) NULL,
  `EstoqueReservadoQuant` decimal(65,30) NULL,
  `EstoqueReservado` decimal(65,30) NULL,
  `EstoqueFiscalAntes` decimal(65,30) NULL,
  `EstoqueFiscalQuant` decimal(65,30) NULL,
  `EstoqueFiscal` decimal(65,30) NULL,
  `ChaveNfe` longtext NULL,
  `IdCupomFiscal` int NULL,
  `IdEntradaSaida` int NULL,
  `IduEntradaSaida` longtext NULL,
  `IdDevolucoes` int NULL,
  `IduDevolucoes` longtext NULL,
  `IdOrdemServico` int NULL,
  `IduOrdemServico` longtext NULL,
  `IdOrdemServicoGenerica` int NULL,
  `IduOrdemServicoGenerica` longtext NULL,
  `IdTransferencias` int NULL,
  `IdBalancos` int NULL,
  PRIMARY KEY (`IdProdutosHistMudanca`)
);

CREATE TABLE `ProdutosICMS` (
  `IdProdutosIcms` int NOT NULL,
  `CodigoSituacaoTributariaIcms` varchar(255) NOT NULL DEFAULT '',
  `IdOrigemIcms` int NOT NULL,
  `CalculoCredito` decimal(65,30) NULL,
  `CodigoModalidadeBaseCalculoIcms` int NULL,
  `ReducaoBaseCalculo` decimal(65,30) NULL,
  `Aliquota` decimal(65,30) NULL,
  `CodigoModalidadeBaseCalculoIcmsst` int NULL,
  `ReducaoBaseCalculoSt` decimal(65,30) NULL,
  `MargemValorAdicIcmsst` decimal(65,30) NULL,
  `AliquotaSt` decimal(65,30) NULL,
  `AliquotaAplicadaCalcCred` decimal(65,30) NULL,
  `CodigoMotivoDesoneracao` int NULL,
  `BaseCalculoOperacaoPropria` decimal(65,30) NULL,
  `CodigoUf` longtext NULL,
  `Descricao` longtext NULL,
  `Obs` longtext NULL,
  `CodigoRegimeTributarioProd` int NULL,
  `DataUltUpdate` datetime(6) NULL,
  `ValorUnitarioSt` decimal(65,30) NULL,
  `aliuqotaNFEntrada` decimal(20,10) NULL,
  `diferencialAliquota` decimal(20,10) NULL,
  `incluirDiferencialICMS` tinyint(1) NULL DEFAULT 0,
  PRIMARY KEY (`IdProdutosIcms`)
);

CREATE TABLE `ProdutosIPI` (
  `IdProdutosIpi` int NOT NULL,
  `IdSituacaoTributariaIpi` int NOT NULL,
  `CodigoEnquadramentoLegal` longtext NULL,
  `ClasseEnquadramento` longtext NULL,
  `CnpjProdutor` longtext NULL,
  `Aliquota` decimal(65,30) NULL,
  `CodigoSeloControle` longtext NULL,
  `DataUltUpdate` datetime(6) NULL,
  PRIMARY KEY (`IdProdutosIpi`)
);

CREATE TABLE `ProdutosISSQN` (
  `IdProdutosIssqn` int NOT NULL,
  `CodigoTributacaoIssqn` varchar(255) NULL,
  `aliquota` decimal(5,2) NULL DEFAULT 0,
  `codigoServicosISSQN` int NULL,
  `dataUltUpdate` datetime NULL,
  PRIMARY KEY (`IdProdutosIssqn`)
);

CREATE TABLE `ProdutosSeriais` (
  `IdProdutosSeriais` int NOT NULL AUTO_INCREMENT,
  `DataCadastro` datetime(6) NOT NULL,
  `DataUltUpdate` datetime(6) NULL,
  `IdProdutos` int NOT NULL,
  `Eansistema` longtext NOT NULL DEFAULT '',
  `Serial` longtext NOT NULL DEFAULT '',
  `Obs` longtext NULL,
  `Disponivel` tinyint(1) NULL,
  `IdDevolucoesProdutos` int NULL,
  `marca1` tinyint(1) NULL,
  `marca2` tinyint(1) NULL,
  `idItensCupomFiscal` int NULL,
  `iduItensCupomFiscal` varchar(50) NULL,
  `iduDevolucoes` varchar(50) NULL,
  `usuario` varchar(50) NULL,
  PRIMARY KEY (`IdProdutosSeriais`)
);

CREATE TABLE `DevolucoesProdutosSeriais` (
  `IdDevolucoesProdutosSeriais` int NOT NULL AUTO_INCREMENT,
  `IdDevolucoesProdutos` int NOT NULL,
  `IdProdutosSeriais` int NOT NULL,
  `IdProdutos` int NULL,
  PRIMARY KEY (`IdDevolucoesProdutosSeriais`)
);

CREATE TABLE `PessoaProdutos` (
  `idPessoaProdutos` int NOT NULL AUTO_INCREMENT,
  `idPessoa` int NOT NULL,
  `idProdutos` int NOT NULL,
  `valorVenda` decimal(20,10) NOT NULL DEFAULT 0,
  `valorAtacado` decimal(20,10) NOT NULL DEFAULT 0,
  `valorPromocional` decimal(20,10) NOT NULL DEFAULT 0,
  PRIMARY KEY (`idPessoaProdutos`)
);

CREATE TABLE `ItensOrdemServicoAgua` (
  `idItens` int NOT NULL AUTO_INCREMENT,
  `idOrdemServico` int NOT NULL,
  `iduOS` varchar(50) NULL,
  `idProdutos` int NOT NULL,
  `codigo` varchar(60) NULL,
  `descricao` varchar(200) NULL,
  `quantidade` decimal(20,10) NOT NULL,
  PRIMARY KEY (`idItens`)
);

-- Seed rows the jobs start from: the person situations the code sets by id (1 active, 2 blocked,
-- 100 'Aplicativo', the name PessoaMhLibMob.InsertPessoaMh looks it up by, for the people who sign up
-- in the app, 500 removed), the first status step of a new service order, and the states and cities
-- the CEP lookup and the addresses look up.
INSERT INTO `Situacao` (`idSituacao`, `descricao`, `bloqueado`) VALUES (1, 'Ativo', 0), (2, 'Bloqueado', 1), (100, 'Aplicativo', 0), (500, 'Removido', 1);
INSERT INTO `StatusOrdemServico` (`idStatusOrdemServico`, `descricao`, `fechaOS`) VALUES (1, 'Aberto', 0);
INSERT INTO `UF` (`codigoUF`, `nome`, `codigoPais`, `codigo`) VALUES ('SE', 'Sergipe', '1058', '28'), ('SP', 'São Paulo', '1058', '35');
INSERT INTO `Municipios` (`codigoMunicipio`, `nome`, `codigoUF`) VALUES ('2800308', 'Aracaju', 'SE'), ('2804805', 'Nossa Senhora do Socorro', 'SE'), ('3550308', 'São Paulo', 'SP');
-- The settings row every tenant base starts with (job 19: GerMob GetProfConfigById reads it for a new professional).
INSERT INTO `ConfigSiteApp` (`sendSMS`, `sendSMS2`, `sendSMS3`, `sendSMS4`, `sendSMS5`, `tipoCompressaoImg`, `tipoCompressaoVideo`) VALUES (0, 0, 0, 0, 0, 0, 0);
-- Job 12 (products): product type 1 and product situation 1, the values a new product takes by
-- default (ProdutosValidation sets situation 1; the product routes join the type).
INSERT INTO `TipoProduto` (`IdTipoProduto`, `descricao`) VALUES (1, 'Mercadoria para revenda');
INSERT INTO `SituacoesProdutos` (`IdSituacoesProdutos`, `Descricao`, `CorFonte`, `CorFundo`) VALUES (1, 'Ativo', 'Black', 'White');
-- Job 20 (service orders, api/mob/OSMhAdmMob): the contract steps of a project, one for each of the
-- eight milestone slots (posicaoData 1 to 8), which GetStatusEtapa lists, UpdateOS moves a project
-- through and OutrosMob/UpdateStatusOS switches the client notices of.
INSERT INTO `StatusOrdemServico` (`idStatusOrdemServico`, `descricao`, `fechaOS`, `etapaContrato`, `posicaoData`) VALUES (2, 'Etapa 1', 0, 1, 1), (3, 'Etapa 2', 0, 1, 2), (4, 'Etapa 3', 0, 1, 3), (5, 'Etapa 4', 0, 1, 4), (6, 'Etapa 5', 0, 1, 5), (7, 'Etapa 6', 0, 1, 6), (8, 'Etapa 7', 0, 1, 7), (9, 'Etapa 8', 0, 1, 8);

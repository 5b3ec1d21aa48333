-- One company whose data lets every ticket type print. Printers COCINA80 and CAJA80 are the
-- CUPS queues of stubs/printers.sh; BAR-ANDROID is an Android target and never printed here.
INSERT INTO empresa VALUES (1, '20123456789', 'RESTAURANTE EL BUEN SABOR S.A.C.', 'AV. LARCO 123 - MIRAFLORES', 'www.buensabor.pe');
INSERT INTO config_ventas VALUES (1, 'GRACIAS POR SU PREFERENCIA', 'VUELVA PRONTO', 1);
INSERT INTO config_almacen VALUES (1, 2);
INSERT INTO sede VALUES (1, 'SEDE MIRAFLORES', 'AV. LARCO 123');
INSERT INTO terminal VALUES (1, 1, 1, 1, 2);
INSERT INTO documento VALUES (1, 'FACTURA ELECTRONICA'), (3, 'BOLETA DE VENTA ELECTRONICA'), (12, 'NOTA DE VENTA');
INSERT INTO serie_documentos VALUES (1, 1, 3, 'B001', 'CAJA80'), (2, 1, 1, 'F001', 'CAJA80'), (3, 1, 12, 'T001', 'CAJA80');
INSERT INTO empleado VALUES (1, 1, 'RAMOS DIAZ, ANA'), (2, 1, 'PEREZ GOMEZ, JUAN');
INSERT INTO impresora VALUES (1, 'COCINA80', 0, 1), (2, 'BAR-ANDROID', 1, 1);
INSERT INTO producto VALUES (1, 'LOMO SALTADO', 1), (2, 'CHICHA MORADA', 2), (3, 'CEVICHE MIXTO', NULL);
INSERT INTO stock VALUES (1, 1, 50), (2, 1, 100), (3, 1, 20);
-- Order 1 has a waiter; order 2 has none.
INSERT INTO orden_pedido VALUES (1, 'P-000101', 2, '45678912', '1', '4,5'), (2, 'P-000102', NULL, '', '1', '7');
-- Comanda 1: a kitchen dish and a bar drink; comanda 2: a dish of a product with no printer.
INSERT INTO comanda VALUES (1, 1, '2026-12-01', '12:30', 'C-0001'), (2, 1, '2026-12-01', '12:45', 'C-0002');
INSERT INTO detalle_ordenpedido VALUES
    (1, 1, 1, 1, 2, 25.00, 'SIN CEBOLLA'),
    (2, 1, 1, 2, 1, 8.00, ''),
    (3, 1, 2, 3, 1, 30.00, ''),
    (4, 2, NULL, 1, 1, 25.00, '');
-- Shift 1 of terminal 1 on 2026-12-01: a boleta (signed), a factura, a nota de venta and an annulled boleta.
INSERT INTO venta VALUES
    (1, 1, 1, 3, 1, 2, 1, 'B001', '00000001', '2026-12-01', '13:05', '1', '45678912', 'GARCIA LOPEZ, MARIA', 'JR. UNION 456', 'Xq3vR8kLm2PzT9wY5sAeQ1uB7nC=', 8.85, 58.00, 1, false),
    (2, 1, 1, 1, 1, 2, 1, 'F001', '00000001', '2026-12-01', '13:20', '6', '20987654321', 'DISTRIBUIDORA ANDINA S.A.', 'AV. ARGENTINA 900', 'Hk2mN5pQ8rS1tU4vW7xY0zA3bC=', 4.58, 30.00, 2, false),
    (3, 1, 1, 12, 1, 2, 1, 'T001', '00000001', '2026-12-01', '13:40', '', '', '', '', '', 1.22, 8.00, 1, false),
    (4, 1, 1, 3, 1, 2, 1, 'B001', '00000002', '2026-12-01', '14:00', '', '', '', '', '', 3.81, 25.00, 1, true);
-- The next day: a nota de venta with a client name but no document number, and no cashier or seller.
INSERT INTO venta VALUES (5, 1, 1, 12, NULL, NULL, 1, 'T001', '00000002', '2026-12-02', '09:00', '', NULL, 'CLIENTE VARIOS', '', '', 1.22, 8.00, 1, false);
INSERT INTO detalle_venta VALUES (1, 1, 1, 2, 25.00), (2, 1, 2, 1, 8.00), (3, 2, 3, 1, 30.00), (4, 3, 2, 1, 8.00), (5, 4, 1, 1, 25.00), (6, 5, 2, 1, 8.00);
INSERT INTO movimiento_caja VALUES
    (1, 1, 1, 1, 1, 1, '2026-12-01', 'APERTURA DE CAJA', 100.00),
    (2, 1, 1, 1, 1, 2, '2026-12-01', 'INGRESO VUELTO', 20.00),
    (3, 1, 1, 1, 1, 3, '2026-12-01', 'PAGO PROVEEDOR', 15.00);
INSERT INTO arqueo_caja VALUES (1, 1, 1, '2026-12-01', 100.00, 1), (2, 1, 1, '2026-12-01', 50.00, 1), (3, 1, 1, '2026-12-01', 10.00, 1);
INSERT INTO articulo_log VALUES
    (1, 1, 1, '2026-12-01', 1, 2, 1, 8.00, 8.00, 'admin'),
    (2, 1, 1, '2026-12-01', 2, 1, 1, 25.00, 22.00, 'admin');
